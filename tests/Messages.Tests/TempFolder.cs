using System;
using System.IO;

namespace Messages.Tests
{
    /// <summary>
    /// A temporary folder that a test fills and that is removed afterwards.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "messages-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        /// <summary>
        /// Creates the file (and its folders) under the folder and gives its full path.
        /// </summary>
        public string File(string relativePath)
        {
            var path = System.IO.Path.Combine(Path, relativePath);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, "x");
            return path;
        }

        public string Folder(string relativePath) => Directory.CreateDirectory(System.IO.Path.Combine(Path, relativePath)).FullName;

        public void Dispose() => Directory.Delete(Path, true);
    }
}
