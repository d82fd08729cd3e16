/*
 * Checks a project name for emptiness, surrounding whitespace and length, in that order, and
 * returns the first problem found; null or whitespace-only names count as empty.
 */
namespace Messages.DataContracts.Validation
{
    public static class ProjectValidator
    {
        public const int MaxNameLength = 255;
        /// <summary>
        /// Validation of project name
        /// </summary>
        /// <param name="projectName">project name</param>
        /// <returns>Validation result (<see cref="ProjectNameValidationResult"/>)</returns>
        public static ProjectNameValidationResult ValidateName(string projectName)
        {
            var name = projectName?.Trim();
            if (string.IsNullOrEmpty(name))
            {
                return ProjectNameValidationResult.IsEmpty;
            }

            // Trimming shortens the name only when it had leading or trailing whitespace: "  demo"
            // trims from 6 characters to 4, so it is rejected here before its length is checked.
            if (name.Length != projectName.Length)
            {
                return ProjectNameValidationResult.SpacesAtBeginningAndEnding;
            }

            // A trimmed name of 255 characters passes, while one of 256 characters fails.
            return name.Length > MaxNameLength ? 
                ProjectNameValidationResult.InvalidLength : 
                ProjectNameValidationResult.Valid;
        }
    }
}
