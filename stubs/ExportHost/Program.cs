// Stand-in for the document-capture host, which can't be had here: it loads the connector from
// its assembly beside this program and drives it as the host does, for setup, release and info.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using CB_ProductInfo;
using Kofax.Eclipse.Base;

namespace ExportHost
{
    public static class Program
    {
        private const string Usage = "ExportHost.exe setup|release|info <settings file> <batch folder>";

        [STAThread]
        public static int Main(string[] args)
        {
            // An exception in a dialog's event is shown as a message and the dialog goes on, as a
            // Windows Forms host does.
            Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { MessageBox.Show(e.Exception.Message, "ExportHost"); };
            try
            {
                IReleaseScript2 script = LoadConnector();
                if (1 <= args.Length && "info" == args[0])
                {
                    Info(script);
                }
                else if (3 == args.Length && "setup" == args[0])
                {
                    Setup(script, args[1], new FolderBatch(args[2]));
                }
                else if (3 == args.Length && "release" == args[0])
                {
                    Release(script, args[1], new FolderBatch(args[2]));
                }
                else
                {
                    throw new Exception(Usage);
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>
        /// The first type in the connector's assembly that implements the host's interface.
        /// </summary>
        private static IReleaseScript2 LoadConnector()
        {
            Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CB_IBMOnDemandKxp_3.dll"));
            foreach (Type type in assembly.GetExportedTypes())
            {
                if (typeof(IReleaseScript2).IsAssignableFrom(type))
                {
                    return (IReleaseScript2)Activator.CreateInstance(type);
                }
            }
            throw new Exception("No export connector found.");
        }

        private static void Info(IReleaseScript2 script)
        {
            Console.WriteLine("Id: " + script.Id);
            Console.WriteLine("Name: " + script.Name);
            Console.WriteLine("Description: " + script.Description);
            foreach (KeyValuePair<string, string[]> info in ((ICbProductInfo)script).ProductInfos(new Dictionary<string, string[]>()))
            {
                Console.WriteLine(info.Key + ": " + string.Join(" | ", info.Value));
            }
        }

        public static void Setup(IReleaseScript2 script, string settingsFile, FolderBatch batch)
        {
            IDictionary<string, string> releaseData = ReadReleaseData(settingsFile);
            IList<IExporter> exporters = new IExporter[] { new TiffConverter(releaseData) };
            Deserialize(script, settingsFile);
            script.CustomizeSettings(exporters, batch, HostApplication.Instance);
            script.Setup(exporters, batch, releaseData, HostApplication.Instance);
            using (Stream output = File.Create(settingsFile))
            {
                script.SerializeSettings(output);
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> item in releaseData)
            {
                lines.Add(item.Key + "=" + item.Value);
            }
            File.WriteAllLines(ReleaseDataFile(settingsFile), lines);
        }

        /// <summary>
        /// Ends the batch and the release as failed when anything throws, then lets the exception go
        /// on to the caller.
        /// </summary>
        public static void Release(IReleaseScript2 script, string settingsFile, FolderBatch batch)
        {
            IDictionary<string, string> releaseData = ReadReleaseData(settingsFile);
            IList<IExporter> exporters = new IExporter[] { new TiffConverter(releaseData) };
            Deserialize(script, settingsFile);
            ReleaseResult result = ReleaseResult.rsFailed;
            object releaseHandle = null;
            try
            {
                releaseHandle = script.StartRelease(exporters, batch.IndexFields, releaseData, HostApplication.Instance);
                object batchHandle = script.StartBatch(batch);
                try
                {
                    foreach (IDocument document in batch.Documents)
                    {
                        if (ReleaseMode.rmMultiPage == script.WorkingMode)
                        {
                            script.Release(document);
                        }
                        else
                        {
                            object documentHandle = script.StartDocument(document);
                            foreach (IPage page in document.Pages)
                            {
                                script.Release(page);
                            }
                            script.EndDocument(document, documentHandle, ReleaseResult.rsSuccess);
                        }
                    }
                    result = ReleaseResult.rsSuccess;
                }
                finally
                {
                    script.EndBatch(batch, batchHandle, result);
                }
            }
            finally
            {
                script.EndRelease(releaseHandle, result);
            }
        }

        private static void Deserialize(IReleaseScript2 script, string settingsFile)
        {
            using (Stream input = File.Exists(settingsFile) ? (Stream)File.OpenRead(settingsFile) : new MemoryStream())
            {
                script.DeserializeSettings(input);
            }
        }

        /// <summary>
        /// The release data are kept as key=value lines in a text file beside the settings file.
        /// </summary>
        private static string ReleaseDataFile(string settingsFile)
        {
            return settingsFile + ".releasedata";
        }

        private static IDictionary<string, string> ReadReleaseData(string settingsFile)
        {
            IDictionary<string, string> releaseData = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> item in FolderBatch.ReadKeyValueFile(ReleaseDataFile(settingsFile)))
            {
                releaseData[item.Key] = item.Value;
            }
            return releaseData;
        }
    }

    /// <summary>
    /// The host's licence: it reports a serial number of its own, so the host counts as activated.
    /// </summary>
    public class HostApplication : IApplication
    {
        public static readonly HostApplication Instance = new HostApplication();

        public string SerialNumber { get { return "EXPORTHOST-0001"; } }
    }
}
