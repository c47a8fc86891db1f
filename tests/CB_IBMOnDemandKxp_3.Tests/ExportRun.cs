using System;
using System.Drawing;
using System.IO;
using System.Linq;

using CB_IBMOnDemandKxp_3._3;
using ExportHost;
using Xunit;

// Releases share the connector's one temp folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CB_IBMOnDemandKxp_3.Tests
{
    /// <summary>
    /// A batch folder, output folders and settings in a new temp folder, released through the host
    /// stand-in as it joins the connector.
    /// </summary>
    internal sealed class ExportRun : IDisposable
    {
        internal readonly string Root = Path.Combine(Path.GetTempPath(), "CB_IBMOnDemandKxp_3.Tests." + Guid.NewGuid().ToString("N"));
        internal readonly ExporterSettings Settings = ExporterSettings.Deserialize(ExportConnector.StringId, new MemoryStream());

        internal ExportRun()
        {
            // A saved activation code would make each release ask the stamp question.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Directory.CreateDirectory(BatchFolder);
            Settings.ImageFilePath = Path.Combine(Root, "images");
            Settings.IndexFilePath = Path.Combine(Root, "index");
            Settings.FileExtension = "tif";
            Settings.ApplicationGroup = "GRP";
            Settings.Application = "APP";
            Settings.CodePage = 850;
            Settings.IndexFieldMapping = new string[][] { new string[] { "Customer", "Name" }, new string[] { "AcctNo", "Account" } };
        }

        internal string BatchFolder { get { return Path.Combine(Root, "batch"); } }
        internal string SettingsFile { get { return Path.Combine(Root, "settings.bin"); } }

        internal static int TempFolderCount
        {
            get { return Directory.GetDirectories(Path.GetTempPath(), ExportConnector.StringId + ".*").Length; }
        }

        /// <summary>
        /// A document folder with white pages and a fields.txt of the given lines.
        /// </summary>
        internal string AddDocument(string name, int pageCount, params string[] fields)
        {
            string folder = Path.Combine(BatchFolder, name);
            Directory.CreateDirectory(folder);
            for (int i = 0; i < pageCount; i++)
            {
                using (Bitmap page = new Bitmap(200, 100))
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    page.Save(Path.Combine(folder, string.Format("p{0:D3}.png", i)));
                }
            }
            File.WriteAllLines(Path.Combine(folder, "fields.txt"), fields);
            return folder;
        }

        internal void SaveSettings()
        {
            using (Stream output = File.Create(SettingsFile))
            {
                Settings.Serialize(ExportConnector.StringId, output);
            }
        }

        internal void Release()
        {
            SaveSettings();
            Program.Release(new ExportConnector(), SettingsFile, new FolderBatch(BatchFolder));
        }

        /// <summary>
        /// The names of the files in a folder, sorted; none where it doesn't exist.
        /// </summary>
        internal static string[] FileNames(string folder)
        {
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToArray() : new string[0];
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
