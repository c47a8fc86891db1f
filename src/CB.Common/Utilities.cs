using System;
using System.IO;

using Kofax.Eclipse.Base;

namespace CB.Common
{
    public static class Utilities
    {
        /// <summary>
        /// Makes the folder with any missing parents; an existing folder is left as it is.
        /// </summary>
        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public static string ComputerName { get { return Environment.MachineName; } }

        public static string GetAssemblyVersion(Type type)
        {
            return type.Assembly.GetName().Version.ToString();
        }

        public static int BatchPageCount(IBatch batch)
        {
            int pageCount = 0;
            foreach (IDocument document in batch.Documents)
            {
                pageCount += document.Pages.Count;
            }
            return pageCount;
        }

        /// <summary>
        /// 0 where the host reports no serial number, else 1.
        /// </summary>
        public static int LicenseLevel(IApplication application)
        {
            return string.IsNullOrEmpty(application.SerialNumber) ? 0 : 1;
        }
    }
}
