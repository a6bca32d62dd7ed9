using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using Win32;
using System.Windows.Forms;

namespace Telvotec.Util
{
    /// <summary>
    /// Provides path helper methods
    /// </summary>
    public static class Path
    {
        /// <summary>
        /// Gets the relative path to a specified path from a fixed path
        /// </summary>
        public static string RelativePathTo(string fromDirectory, string toPath)
        {
            if (fromDirectory == null)
                throw new System.ArgumentNullException("fromDirectory");

            if (toPath == null)
                throw new System.ArgumentNullException("toPath");

            // Roots are compared only when both paths are rooted; a different root such as another
            // drive leaves no relative route, so toPath is returned as is.
            bool isRooted = ( System.IO.Path.IsPathRooted(fromDirectory) && System.IO.Path.IsPathRooted(toPath) );
            if (isRooted)
            {
                bool isDifferentRoot = string.Compare(System.IO.Path.GetPathRoot(fromDirectory), System.IO.Path.GetPathRoot(toPath), true) != 0;

                if (isDifferentRoot)
                    return toPath;
            }

            StringCollection relativePath = new StringCollection();
            // Only the platform separator splits segments, so "/" is treated as part of a name.
            string[] fromDirectories = fromDirectory.Split(System.IO.Path.DirectorySeparatorChar);
            string[] toDirectories = toPath.Split(System.IO.Path.DirectorySeparatorChar);

            int length = System.Math.Min(fromDirectories.Length, toDirectories.Length);

            int lastCommonRoot = -1;

            // find common root
            for (int x = 0; x < length; x++)
            {
                // Segments are compared without regard to case, matching Windows file name rules.
                if (string.Compare(fromDirectories[x], toDirectories[x], true) != 0)
                {
                    break;
                }
                lastCommonRoot = x;
            }
            // With no common first segment, the absolute or original toPath is returned.
            if (lastCommonRoot == -1)
                return toPath;

            // add relative folders in from path
            for (int x = lastCommonRoot + 1; x < fromDirectories.Length; x++)
                if (fromDirectories[x].Length > 0)
                    relativePath.Add("..");

            // add to folders to path
            for (int x = lastCommonRoot + 1; x < toDirectories.Length; x++)
                relativePath.Add(toDirectories[x]);

            // create relative path
            string[] relativeParts = new string[relativePath.Count];
            relativePath.CopyTo(relativeParts, 0);

            return string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), relativeParts);
        }

        /// <summary>
        /// Truncates a path to specified length
        /// </summary>
        public static string TruncatePath(string path, int length)
        {
            StringBuilder result = new StringBuilder(length);
            // length is the maximum number of characters including the terminator, and the builder
            // is sized to hold that many.
            ShlwApi.PathCompactPathEx(result, path, length, 0);

            return result.ToString();
        }

        /// <summary>
        /// Gets the known path/folder for a specified <see cref="System.Environment.SpecialFolder"/> ensuring that the <see cref="Application.CompanyName"/> and <see cref="Application.ProductName"/> directories are added to the path of the following folders:
        /// <see cref="Environment.SpecialFolder.LocalApplicationData"/>, <see cref="Environment.SpecialFolder.CommonApplicationData"/>
        /// </summary>
		public static string GetFolderPath( Environment.SpecialFolder folder )
		{
			string output = Environment.GetFolderPath( folder );

			switch (folder)
			{
				case Environment.SpecialFolder.LocalApplicationData:
				case Environment.SpecialFolder.CommonApplicationData:
					// Combine ignores null, so an empty CompanyName or ProductName from assembly
					// attributes simply drops that level.
					output = System.IO.Path.Combine( output, Application.CompanyName, Application.ProductName );
					break;
			}

			return output;
		}
    }
}
