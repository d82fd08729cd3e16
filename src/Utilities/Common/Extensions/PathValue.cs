using System.Collections.Generic;
using System.IO;
using System.Linq;
using Utilities.Common.FileSystemHelpers;

namespace Utilities.Common.Extensions
{
    /// <summary>
    /// A file-system path; folders may carry a trailing slash.
    /// </summary>
    public readonly struct PathValue
    {
        private static readonly char[] Slashes = { '/', '\\' };

        private readonly string path;

        public PathValue(string path)
        {
            this.path = path;
        }

        public static explicit operator string(PathValue path) => path.path;

        public bool IsValid() =>
            !string.IsNullOrWhiteSpace(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0;

        /// <summary>
        /// Tells whether the path is an existing file or folder; with <paramref name="pathMustExist"/>
        /// a missing path throws.
        /// </summary>
        public bool Exists(out bool isDirectory, bool pathMustExist = false)
        {
            isDirectory = Directory.Exists(path);
            var exists = isDirectory || File.Exists(path);
            if (!exists && pathMustExist)
            {
                throw new FileNotFoundException("The path does not exist.", path);
            }

            return exists;
        }

        public bool FileExists() => File.Exists(path);

        /// <summary>
        /// Gives the extension with its dot, or "" when there is none.
        /// </summary>
        public string GetExtension() => Path.GetExtension(TrimmedPath) ?? string.Empty;

        public string GetFileName() => Path.GetFileName(TrimmedPath);

        public PathValue GetDirectoryName() => new PathValue(Path.GetDirectoryName(TrimmedPath));

        public bool EndsWithTrailingSlash() => path != null && path.Length > 0 && Slashes.Contains(path[path.Length - 1]);

        public PathValue EnsureTrailingSlash() => EndsWithTrailingSlash() ? this : new PathValue(path + Path.DirectorySeparatorChar);

        public PathValue CutFirstTrailingSlash() => EndsWithTrailingSlash() ? new PathValue(path.Substring(0, path.Length - 1)) : this;

        /// <summary>
        /// Gives the full path in the platform's own separators.
        /// </summary>
        public PathValue ToStandard() =>
            new PathValue(Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar)));

        /// <summary>
        /// Lists the entries under the folder down to <paramref name="depthLimit"/> levels, folders
        /// with a trailing slash; a null pattern takes every entry.
        /// </summary>
        public IEnumerable<string> GetContentsFileNames(string fileNamePattern, int depthLimit) =>
            FileSystemWalker.EnumerateEntries(path, depthLimit, fileNamePattern);

        public override string ToString() => path;

        private string TrimmedPath => (string)CutFirstTrailingSlash();
    }
}
