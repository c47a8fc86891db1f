using System;
using System.Globalization;
using System.IO;

namespace CB.Common
{
    /// <summary>
    /// One folder under the system temp folder for the files of a release.
    /// </summary>
    public static class TempDirectory
    {
        private static readonly Random s_Random = new Random();
        private static string s_Path;
        private static int s_MaxNumber;

        /// <summary>
        /// Makes a new empty folder; any folder still open is closed first.
        /// </summary>
        public static void Open(string name, int maxNumber)
        {
            Close();
            s_MaxNumber = maxNumber;
            string path;
            do
            {
                path = Path.Combine(Path.GetTempPath(), name + "." + NewNumber());
            }
            while (Directory.Exists(path) || File.Exists(path));
            Directory.CreateDirectory(path);
            s_Path = path;
        }

        /// <summary>
        /// A path in the folder that no file has yet, named by a number below maxNumber.
        /// </summary>
        public static string NewShortFileName(string extension)
        {
            string fileName;
            do
            {
                fileName = Path.Combine(s_Path, NewNumber() + extension);
            }
            while (File.Exists(fileName));
            return fileName;
        }

        /// <summary>
        /// Deletes the folder with what is left in it.
        /// </summary>
        public static void Close()
        {
            if (null != s_Path)
            {
                if (Directory.Exists(s_Path))
                {
                    Directory.Delete(s_Path, true);
                }
                s_Path = null;
            }
        }

        private static string NewNumber()
        {
            return s_Random.Next(s_MaxNumber).ToString(CultureInfo.InvariantCulture);
        }
    }
}
