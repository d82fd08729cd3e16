using System.Collections.Generic;
using System.Linq;
using Utilities.Common.Extensions;

namespace Messages.DataContracts
{
    /// <summary>
    /// A folder of a scan target: its name, its subfolders and file names, and whether it holds
    /// anything. Leaves that were not listed carry null lists.
    /// </summary>
    public sealed class DirectoryContent
    {
        public DirectoryContent(string name, IReadOnlyCollection<DirectoryContent> directories, IReadOnlyCollection<string> files, bool hasContent)
        {
            Name = name;
            Directories = directories;
            Files = files;
            HasContent = hasContent;
        }

        public DirectoryContent(string name, bool hasContent) : this(name, null, null, hasContent)
        {
        }

        public string Name { get; }

        public IReadOnlyCollection<DirectoryContent> Directories { get; private set; }

        public IReadOnlyCollection<string> Files { get; private set; }

        public bool HasContent { get; private set; }

        /// <summary>
        /// Marks the folder as holding something and returns it.
        /// </summary>
        public DirectoryContent SetHasContent()
        {
            HasContent = true;
            return this;
        }

        /// <summary>
        /// Adds a subfolder, marks the folder as holding something and returns it.
        /// </summary>
        public DirectoryContent AddDirectory(DirectoryContent directory)
        {
            Directories = Append(Directories, directory);
            return SetHasContent();
        }

        /// <summary>
        /// Adds a file name, marks the folder as holding something and returns it.
        /// </summary>
        public DirectoryContent AddFile(string file)
        {
            Files = Append(Files, file);
            return SetHasContent();
        }

        /// <summary>
        /// Adds to a list in place; any other collection, or none, is first copied into a new list.
        /// </summary>
        private static List<T> Append<T>(IReadOnlyCollection<T> items, T item)
        {
            var list = items as List<T> ?? items.OrEmpty().ToList();
            list.Add(item);
            return list;
        }
    }
}
