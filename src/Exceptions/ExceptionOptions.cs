/*
 * Marks an exception as handled by storing a private sentinel object as a key in its Data
 * dictionary, and reports that mark by checking for the same key.
 */
using System;
using System.Runtime.CompilerServices;

namespace Messages.Exceptions
{
    public static class ExceptionOptions
    {
        /// <summary>
        /// The key is matched by reference, so only this class can set or detect the mark.
        /// </summary>
        private static object _isHandled;

        static ExceptionOptions()
        {
            _isHandled = new object();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsHandledException(this Exception exception)
        {
            return exception.Data.Contains(_isHandled);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void SetHandledException(this Exception exception)
        {
            // Data.Add rejects a duplicate key, so marking the same exception twice throws.
            exception.Data.Add(_isHandled, null);
        }
    }
}
