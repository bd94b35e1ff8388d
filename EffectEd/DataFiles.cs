using Common;
using System.IO;
using System.Linq;

namespace EffectEd
{
    /// <summary>
    /// This static class provides utility methods for accessing
    /// the application's data folder.
    /// </summary>
    public static class DataFiles
    {
        /// <summary>
        /// Gets the path a data file.
        /// </summary>
        /// <param name="subPath">The sub path. This is a relative path
        /// from the data folder.</param>
        /// <returns>An absolute path that makes it possible to access
        /// this file.</returns>
        public static string GetAbsolutePath(string subPath)
        {
            // The data folder is resolved through PathUtils, so paths do not depend on the current
            // working directory.
            return Path.Combine(PathUtils.GetAbsolutePath("data"), subPath);
        }

        /// <summary>
        /// Gets the content of a data file.
        /// </summary>
        /// <param name="subPath">The sub path. This is a relative path
        /// from the data folder.</param>
        /// <returns>The content of the specified file, as a string.</returns>
        /// <exception cref="T:System.IO.FileNotFoundException" />
        public static string GetContent(string subPath)
        {
            string absolutePath = GetAbsolutePath(subPath);

            // Checks first so the message names the relative sub path rather than the absolute
            // path.
            if (!File.Exists(absolutePath))
                throw new FileNotFoundException(string.Format("Data file \"{0}\" could not be found.", subPath));

            return File.ReadAllText(absolutePath);
        }
    }
}
