using System;
using System.IO;

namespace Common
{
    public static class PathUtils
    {
        /// <summary>
        /// Resolves a path relative to the program's folder, so it does not depend on the current
        /// working directory.
        /// </summary>
        public static string GetAbsolutePath(string relativePath)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath);
        }
    }
}
