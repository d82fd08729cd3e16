/*
 * Answers whether a directory on disk is empty or holds a single file, and builds DirectoryContent
 * trees describing it. One GetDirectoryContent walks breadth-first with a queue down to a depth
 * limit, leaving folders at the limit unexpanded but flagged when they hold anything. The other
 * recurses over DirectoryInfo, either through the whole tree or one level deep. The extension
 * overloads answer the same emptiness and single-file questions for a DirectoryContent that has
 * already been built.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using Messages.DataContracts;
using Utilities.Common;
using Utilities.Common.Extensions;
using Utilities.Common.FileSystemHelpers;

namespace Messages.DataContracts
{
    public static class DirectoryHelper
    {
        /// <summary>
        /// True only for an existing directory with no entries; a missing path or a plain file
        /// gives false.
        /// </summary>
        public static bool IsEmpty(string directoryPath)
        {
            return directoryPath
                    .AsPath()
                    .Exists(out var isDirectory, pathMustExist: false)
                && isDirectory
                && FileSystemWalker.IsEmptyFolder(directoryPath);
        }

        public static bool IsSingleFileContent(string directoryPath)
        {
            if (!directoryPath.AsPath().Exists(out var isDirectory, pathMustExist: false) || !isDirectory)
            {
                return false;
            }

            // Reads at most two entries: a first one must exist and must not end with a trailing
            // slash, and a second one must not exist.
            using (var enumerator = directoryPath.AsPath().GetContentsFileNames(fileNamePattern: null, depthLimit: 1).GetEnumerator())
            {
                return enumerator.MoveNext()
                       && !enumerator.Current.AsPath().EndsWithTrailingSlash()
                       && !enumerator.MoveNext();
            }
        }

        public static DirectoryContent GetDirectoryContent(string target, int depthLimit = 1, CancellationToken cancellationToken = default)
        {
            var targetPath = target.AsPath();
            // A file target yields a node named after its parent folder, holding just that file
            // and no directory list.
            if (targetPath.FileExists())
            {
                return new DirectoryContent(name: targetPath.GetDirectoryName().GetFileName(), directories: null, files: new[] { targetPath.GetFileName() }, hasContent: true);
            }
            else
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Each queued entry is a folder node that still needs its entries listed, together
                // with the depth at which it was found.
                var queue = new Queue<(string fullPath, DirectoryContent directory, int depth)>();
                var rootDirectory = new DirectoryContent(targetPath.GetFileName(), new List<DirectoryContent>(), new List<string>(), hasContent: false);
                var localDirectory = rootDirectory;
                var nodeFullPath = target;
                // Depth 1 is the target's own entries; with the default depthLimit of 1 nothing is
                // queued, so subfolders are listed but not expanded.
                var currentDepth = 1;
                // Passed by ref so that the walker can replace the root node with the one it
                // builds.
                FillFirstLevelEntriesForNode(ref rootDirectory, nodeFullPath, currentDepth, depthLimit, queue, cancellationToken);
                while (queue.Any())
                {
                    var nodeInfo = queue.Dequeue();
                    localDirectory = nodeInfo.directory;
                    nodeFullPath = nodeInfo.fullPath;
                    // Folders found under a node dequeued at depth d are recorded at d+1. With
                    // depthLimit 3, the root's subfolders (depth 1) and theirs (depth 2) are
                    // queued, while folders found at depth 3 are only flagged.
                    currentDepth = nodeInfo.depth + 1;
                    FillFirstLevelEntriesForNode(ref localDirectory, nodeFullPath, currentDepth, depthLimit, queue, cancellationToken);
                }

                return rootDirectory;
            }
        }

        private static void FillFirstLevelEntriesForNode(ref DirectoryContent directory, string fullPath, int currentDepth, int depthLimit, Queue<(string fullPath, DirectoryContent directory, int depth)> queue, CancellationToken cancellationToken)
        {
            FileSystemWalker.GetFirstLevelEntriesForNode<DirectoryContent>(ref directory, fullPath, fullPath,
                (parent, path, nodePath, nodeName, time) =>
                {
                    IReadOnlyCollection<DirectoryContent>? directories = null;
                    IReadOnlyCollection<string>? files = null;
                    // Only folders that will be expanded get lists; folders at the limit keep null
                    // lists.
                    if (currentDepth < depthLimit)
                    {
                        directories = new List<DirectoryContent>();
                        files = new List<string>();
                    }

                    var directory = new DirectoryContent(nodeName, directories, files, false);
                    var directoryFullPath = Path.Combine(path, nodeName);
                    if (currentDepth < depthLimit)
                    {
                        queue.Enqueue((directoryFullPath, directory, currentDepth));
                    }
                    else if (!FileSystemWalker.IsEmptyFolder(directoryFullPath))
                    {
                        // A folder at the limit is never walked, so an emptiness check sets
                        // HasContent instead; queued folders start with false.
                        directory = directory.SetHasContent();
                    }

                    return parent.AddDirectory(directory);
                },
                (parent, path, nodePath, nodeName, time) => parent.AddFile(nodeName),
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// With needExpand, every subfolder is walked recursively with no depth limit; without it,
        /// each subfolder becomes a leaf flagged only by whether it is empty. Cancellation is
        /// checked once for each folder visited.
        /// </summary>
        public static DirectoryContent GetDirectoryContent(string directoryPath, bool needExpand, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var directoryInfo = new DirectoryInfo(directoryPath);
            var dirsInfo = directoryInfo.GetDirectories();
            var directories = new DirectoryContent[dirsInfo.Length];
            for (var i = 0; i < dirsInfo.Length; i++)
            {
                DirectoryInfo dirInfo = dirsInfo[i];
                if (needExpand)
                {
                    directories[i] = GetDirectoryContent(dirInfo.FullName, needExpand, cancellationToken);
                }
                else
                {
                    directories[i] = new DirectoryContent(dirInfo.Name, !IsEmpty(dirInfo.FullName));
                }
            }

            var files = directoryInfo.GetFiles().Select(x => x.Name).ToArray();
            return new DirectoryContent(directoryInfo.Name, directories, files, !IsEmpty(directoryInfo.FullName));
        }

        /// <summary>
        /// Null gives false, so a missing node is not reported as empty.
        /// </summary>
        public static bool IsEmpty(this DirectoryContent directoryContent)
        {
            return directoryContent != null && !directoryContent.HasContent;
        }

        public static bool IsSingleFileContent(this DirectoryContent directoryContent)
        {
            // Exactly one file and no subfolders; a null node gives false, and a null list counts
            // as empty.
            return directoryContent != null && directoryContent.Files?.Count == 1 && (directoryContent.Directories?.Count ?? 0) == 0;
        }
    }
}
