using System.Runtime.CompilerServices;
using Messages.DataContracts.VFS;

namespace Messages.Extensions
{
    public static class NodeExtensions
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsFileEntry(this Node node)
        {
            return IsFileEntry(node.NodeType);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsFileEntry(this NodeType nodeType)
        {
            switch (nodeType)
            {
                case NodeType.File:
                case NodeType.FileWithDecompiledData:
                case NodeType.DecompiledData:
                    return true;
                default:
                    return false;
            }
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsFileWithEntry(this Node node)
        {
            return IsFileWithEntry(node.NodeType);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsFileWithEntry(this NodeType nodeType)
        {
            switch (nodeType)
            {
                case NodeType.FileWithDecompiledData:
                case NodeType.FileWithEntry:
                    return true;
                default:
                    return false;
            }
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsFile(this Node node)
        {
            return IsFile(node.NodeType);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsFolder(this Node node)
        {
            return IsFolder(node.NodeType);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsFile(this NodeType nodeType)
        {
            switch (nodeType)
            {
                case NodeType.File:
                case NodeType.FileWithEntry:
                case NodeType.FileWithDecompiledData:
                case NodeType.DecompiledData:
                    return true;
                default:
                    return false;
            }
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsFolder(this NodeType nodeType)
        {
            return nodeType == NodeType.Folder;
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsIncludeInScan(this Node node)
        {
            // A node flagged IncludeInScan still counts as excluded when ScanByCores is 0.
            return node.IncludeInScan && node.ScanByCores != 0;
        }
    }
}
