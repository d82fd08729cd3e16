using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Utilities.Common.FileSystemHelpers
{
    /// <summary>
    /// Walks the file system: folders are given with a trailing slash.
    /// </summary>
    public static class FileSystemWalker
    {
        /// <summary>
        /// Makes the node for one entry of the folder <paramref name="path"/> and gives the parent back.
        /// </summary>
        public delegate T NodeFactory<T>(T parent, string path, string nodePath, string nodeName, DateTime time);

        public static bool IsEmptyFolder(string path) => !Directory.EnumerateFileSystemEntries(path).Any();

        /// <summary>
        /// Lazily enumerates the entries below <paramref name="path"/>, level by level, down to
        /// <paramref name="depthLimit"/> levels; -1 walks the whole tree.
        /// </summary>
        public static IEnumerable<string> EnumerateEntries(string path, int depthLimit = -1, CancellationToken cancellationToken = default) =>
            EnumerateEntries(path, depthLimit, null, cancellationToken);

        internal static IEnumerable<string> EnumerateEntries(string path, int depthLimit, string fileNamePattern, CancellationToken cancellationToken = default)
        {
            var folders = new Queue<(DirectoryInfo Folder, int Depth)>();
            folders.Enqueue((new DirectoryInfo(path), 1));
            while (folders.Count > 0)
            {
                var (folder, depth) = folders.Dequeue();
                foreach (var entry in folder.EnumerateFileSystemInfos(fileNamePattern ?? "*"))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    if (entry is DirectoryInfo subfolder)
                    {
                        if (depthLimit < 0 || depth < depthLimit)
                        {
                            folders.Enqueue((subfolder, depth + 1));
                        }

                        yield return subfolder.FullName + Path.DirectorySeparatorChar;
                    }
                    else
                    {
                        yield return entry.FullName;
                    }
                }
            }
        }

        /// <summary>
        /// Calls <paramref name="onFolder"/> or <paramref name="onFile"/> for each first-level entry
        /// of the folder <paramref name="path"/> and keeps the node it returns.
        /// </summary>
        public static void GetFirstLevelEntriesForNode<T>(ref T node, string path, string nodePath, NodeFactory<T> onFolder, NodeFactory<T> onFile, CancellationToken cancellationToken = default)
        {
            foreach (var entry in new DirectoryInfo(path).EnumerateFileSystemInfos())
            {
                cancellationToken.ThrowIfCancellationRequested();
                var factory = entry is DirectoryInfo ? onFolder : onFile;
                node = factory(node, path, nodePath, entry.Name, entry.LastWriteTimeUtc);
            }
        }
    }
}
