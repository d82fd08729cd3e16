/*
 * Finds a project name that the callback does not report as reserved by appending "-1", "-2" and
 * so on to a base name. The base is trimmed whenever a candidate would exceed
 * ProjectValidator.MaxNameLength. The async and sync methods run the same loop and differ only in
 * awaiting the callback.
 */
using System;
using System.Threading.Tasks;
using Messages.DataContracts.Validation;

namespace Messages.DataContracts.Common
{
    public static class ProjectCreationHelper
    {
        public static async Task<string> GenerateNameForNewProjectAsync(string initialName, Func<string, Task<bool>> checkNameIsReserved)
        {
            var index = 1;
            // The first candidate is the initial name cut to the maximum length, and the loop runs
            // only while the callback answers true.
            NormalizeBasisProjectName(initialName, initialName, out var basisProjectName);
            var correctedProjectName = basisProjectName;
            var isReserved = await checkNameIsReserved(correctedProjectName).ConfigureAwait(false);

            while (isReserved)
            {
                correctedProjectName = $"{basisProjectName}{SeporatorChar}{index}";
                // Trims the base permanently by the overflow. With a limit of 10 and base
                // "ProjectAlp", "ProjectAlp-1" is 2 too long, so the base becomes "ProjectA" and
                // the candidate "ProjectA-1". At index 10, "ProjectA-10" trims the base again to
                // "Project".
                if (NormalizeBasisProjectName(basisProjectName, correctedProjectName, out basisProjectName))
                {
                    correctedProjectName = $"{basisProjectName}{SeporatorChar}{index}";
                }
                isReserved = await checkNameIsReserved(correctedProjectName).ConfigureAwait(false);
                index++;
            }

            return correctedProjectName;
        }

        public static string GenerateNameForNewProject(string initialName, Func<string, bool> checkNameIsReserved)
        {
            var index = 1;
            NormalizeBasisProjectName(initialName, initialName, out var basisProjectName);
            var correctedProjectName = basisProjectName;
            var isReserved = checkNameIsReserved(correctedProjectName);

            while (isReserved)
            {
                correctedProjectName = $"{basisProjectName}{SeporatorChar}{index}";
                if (NormalizeBasisProjectName(basisProjectName, correctedProjectName, out basisProjectName))
                {
                    correctedProjectName = $"{basisProjectName}{SeporatorChar}{index}";
                }
                isReserved = checkNameIsReserved(correctedProjectName);
                index++;
            }

            return correctedProjectName;
        }

        public static string GetNormalizedProjectName(string initialName)
        {
            // Names within the limit come back unchanged; longer ones are cut to the limit.
            var correctedLength = Math.Min(initialName.Length, ProjectValidator.MaxNameLength);
            return initialName.Substring(0, correctedLength);
        }

        private static bool NormalizeBasisProjectName(string basisName, string candidateName, out string newBasisName)
        {
            newBasisName = basisName;
            if (candidateName.Length > ProjectValidator.MaxNameLength)
            {
                // Shortens the base by the amount the candidate overflows, and Math.Min keeps the
                // cut within the base's own length.
                var index = Math.Min(basisName.Length, basisName.Length - candidateName.Length + ProjectValidator.MaxNameLength);
                newBasisName = basisName.Substring(0, index);

                return true;
            }

            return false;
        }

        private const char SeporatorChar = '-';
    }
}
