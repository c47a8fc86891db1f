/*
 * Connects the OnDemand export to the host's release pipeline and keeps its settings. The host
 * calls StartRelease, which checks activation, opens the temp directory, picks the file type
 * converter and opens the connector. Then it calls StartBatch for each batch and Release for each
 * multipage document, and finally EndRelease, which closes the connector as succeeded or failed.
 * Release converts each document to a temp image file, collects index values through the saved
 * field mapping and passes both to the connector. ExporterSettings holds the options, reads and
 * writes them in a versioned binary form and edits them through the setup dialog.
 * SerializeSettings and Setup need DeserializeSettings to have run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using CB.Common;
using CB_IBMOnDemandKxp_3._3.Dialogs;
using CB_ProductInfo;
using DevExpress.LookAndFeel;
using Kofax.Eclipse.Base;

namespace CB_IBMOnDemandKxp_3._3
{
    /// <summary>
    /// Works only in multipage mode; the single-page entry points throw.
    /// </summary>
    public class ExportConnector : IReleaseScript2, ICbProductInfo
    {
        /// <summary>
        /// Batch limits that apply only when not activated. A batch with more documents or more
        /// pages than these is refused in StartBatch.
        /// </summary>
        private const int MaxiDocuments = 10;
        private const int MaxiPages = 100;

        /// <summary>
        /// Set in StartRelease. While false, StartBatch checks the limits and Release stamps the
        /// images.
        /// </summary>
        private bool m_Activated = false;

        internal static string StringId { get { return "IBMOnDemand"; } }
        private ExporterSettings m_Settings;
        /// <summary>
        /// One connector serves every release of this instance. StartRelease opens it and
        /// EndRelease closes it.
        /// </summary>
        private readonly CB_IBMOnDemandKxp.OnDemand.OnDemandConnector m_OnDemand = new CB_IBMOnDemandKxp.OnDemand.OnDemandConnector();
        /// <summary>
        /// Chosen in StartRelease by matching the saved file type id, and cleared by
        /// CustomizeSettings.
        /// </summary>
        private IDocumentOutputConverter m_FileTypeConverter;

        #region IReleaseScript members

        public Guid Id
        {
            get
            {
                // Reads the GuidAttribute of this assembly, so the id follows the assembly; a
                // missing attribute makes this getter throw.
                return new Guid(((System.Runtime.InteropServices.GuidAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetAssembly(GetType()), typeof(System.Runtime.InteropServices.GuidAttribute), false)).Value);
            }
        }
        public string Name { get { return "IBM CMOD"; } }
        public string Description { get { return "Export to IBM Content Manager OnDemand"; } }
        public ReleaseMode WorkingMode { get { return ReleaseMode.rmMultiPage; } }
        public bool IsSupported(ReleaseMode mode)
        {
            return (mode == this.WorkingMode);
        }

        public void DeserializeSettings(Stream input)
        {
            // A damaged stream or one with an unknown version gives default settings instead of an
            // error.
            m_Settings = ExporterSettings.Deserialize(StringId, input);
        }

        public void SerializeSettings(Stream output)
        {
            m_Settings.Serialize(StringId, output);
        }

        public object StartBatch(IBatch batch)
        {
            // An activated release skips every check below and always returns null.
            if (!m_Activated)
            {
                string reminder = CB.Common.ExportConnectorSettings.Instance.IsExpired ? "Your Activation Code has expired. " : "";
                // Either limit alone refuses the batch; for example, 8 documents with 120 pages is
                // refused.
                if (MaxiDocuments < batch.DocumentCount || MaxiPages < Utilities.BatchPageCount(batch))
                {
                    string demoExceededMessage =
                        string.Format
                        (
                            "You are currently running in demonstration mode, only batches containing up to {0} documents or a total of {1} images can be exported." + Environment.NewLine +
                            "Please delete some documents or images and try again.",
                            MaxiDocuments,
                            MaxiPages
                        );

                    // Combines the expiry reminder, the limit message and, only when an express id
                    // is set, a hint about activating.
                    string warning = reminder + demoExceededMessage +
                        (string.IsNullOrEmpty(CB.Common.ExportConnectorSettings.Instance.ExpressId)
                            ? ""
                            : Environment.NewLine + "To switch the selected export connector to production mode, click 'Activate...' in the export setup dialog.");
                    throw new Exception(warning);
                }

                string message = string.Format("Do you want to export batch {0}?", batch.Name);

                // Asks about the stamp only when an activation code is present; any answer other
                // than Yes stops the batch by throwing.
                if (!string.IsNullOrEmpty(CB.Common.ExportConnectorSettings.Instance.ActivationCode))
                {
                    string stampedMessage =
                        reminder +
                        "You are currently running in demonstration mode, a stamp may be applied to some or all images." + Environment.NewLine +
                        Environment.NewLine +
                        message;
                    if (System.Windows.Forms.DialogResult.Yes != SupraMessageBox.Show(UserLookAndFeel.Default, stampedMessage, this.Name)) { throw new Exception("Export cancelled by user."); }
                }
            }

            return null;
        }

        public void Release(IDocument nullFieldDocument)
        {
            // document0 stays unstamped and goes to the connector only for its number. document1
            // is stamped when not activated and supplies both the image and the index values.
            IDocument document0 = new NoNullFieldDocument(nullFieldDocument);

            IDocument document1 = m_Activated ? document0 : new StampedDocument(document0);

            // A fresh temp name with the converter's default extension; the connector later moves
            // this file under its own name and the configured extension.
            string imageFile = TempDirectory.NewShortFileName("." + m_FileTypeConverter.DefaultExtension);
            m_FileTypeConverter.Convert(document1, imageFile);

            IDictionary<string, string> indexData = new Dictionary<string, string>();
            // Rows with no capture field and fields whose value is null are left out, so the index
            // can have fewer entries than the mapping has rows. Add throws if two rows share an
            // archive name, which the mapping dialog rejects case-insensitively.
            for (int i = 0; i < m_Settings.IndexFieldMapping.Length; i++)
            {
                string kofaxField = m_Settings.IndexFieldMapping[i][1];
                if (!string.IsNullOrEmpty(kofaxField))
                {
                    string value = document1.GetIndexDataValue(kofaxField);
                    if (null != value) { indexData.Add(m_Settings.IndexFieldMapping[i][0], value); }
                }
            }

            m_OnDemand.ExportDocument(document0, imageFile, indexData);
        }

        public object StartDocument(IDocument doc)
        {
            throw new Exception(string.Format("Multipage connector is called like a single-page one: {0}", Name));
        }
        public void Release(IPage page)
        {
            throw new Exception(string.Format("Multipage connector is called like a single-page one: {0}", Name));
        }
        public void EndDocument(IDocument doc, object handle, ReleaseResult result)
        {
            throw new Exception(string.Format("Multipage connector is called like a single-page one: {0}", Name));
        }

        /// <summary>
        /// Nothing happens per batch; the connector stays open across batches until EndRelease.
        /// </summary>
        public void EndBatch(IBatch batch, object handle, ReleaseResult result)
        {
        }

        public void EndRelease(object handle, ReleaseResult result)
        {
            try
            {
                // Only rsSuccess counts as success; any other result discards the unfinished index
                // file and its images.
                m_OnDemand.Close(result == ReleaseResult.rsSuccess);
            }
            finally
            {
                // In finally, so the temp directory is closed even when Close throws.
                TempDirectory.Close();
            }
        }

        public void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            m_Settings.Setup(StringId, exporters, job, releaseData, licenseData);
        }

        public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData)
        {
            // Ends any open connector session as failed and drops the converter, so StartRelease
            // has to choose it again.
            m_OnDemand.Close(false);

            m_FileTypeConverter = null;
        }

        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            ExportConnectorSettings.CreateInstance(StringId, licenseData.SerialNumber, Utilities.LicenseLevel(licenseData));
            // Activation is checked on every release start, and the result controls the limits and
            // stamping for that release.
            m_Activated = CB.Common.ExportConnectorSettings.Instance.CheckActivated();

            TempDirectory.Open(StringId, 699999999);

            // The first exporter whose id equals the saved file type is used. A match that is not
            // an output converter leaves the field null and leads to the error below.
            foreach (IExporter fileTypeConverter in exporters)
            {
                if (fileTypeConverter.Id == m_Settings.FileType)
                {
                    m_FileTypeConverter = fileTypeConverter as IDocumentOutputConverter;
                    break;
                }
            }
            if (null == m_FileTypeConverter) { throw new Exception("Cannot find file type converter."); }

            m_OnDemand.Open
            (
                m_Settings.ArdPerBatch,
                m_Settings.ImageFilePath,
                m_Settings.FileExtension,
                m_Settings.IndexFilePath,
                m_Settings.ServerImportPath,
                m_Settings.ApplicationGroup,
                m_Settings.Application,
                m_Settings.CodePage,
                m_Settings.DeleteImported
            );

            // The returned handle is not used by the other methods here.
            return true;
        }

        public void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData) /* obsolete v1.0 */
        {
            throw new Exception("Obsolete method is called: Setup() v1.0");
        }
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData) /* obsolete v1.0 */
        {
            throw new Exception("Obsolete method is called: StartRelease() v1.0");
        }
        #endregion

        #region ICBProductInfo Members

        public IDictionary<string, string[]> ProductInfos(IDictionary<string, string[]> parameters)
        {
            IDictionary<string, string[]> results = new Dictionary<string, string[]>();
            // Describes the product to the host: the assembly id, display name, string id,
            // assembly version and two category strings.
            results.Add("CB.Id", new string[] { "0", this.Id.ToString(), this.Name, StringId, System.Reflection.Assembly.GetAssembly(this.GetType()).GetName().Version.ToString(), "Kofax Express,Export Connectors", "Kofax Express,3.3" });
            results.Add("CB.Exp.Bin.DelIfLast", new string[] { "CB_ProductInfo.dll" });
            return results;
        }

        #endregion
    }

    /// <summary>
    /// Saved options of one export setup. Each IndexFieldMapping row is an [archive field, capture
    /// field] pair.
    /// </summary>
    internal class ExporterSettings
    {
        internal enum ImageFileType { Pdf, Tif }
        internal int CodePage;
        internal bool DeleteImported;

        internal string ImageFilePath = string.Empty;
        internal string IndexFilePath = string.Empty;
        internal Guid FileType = Guid.Empty;
        internal bool ArdPerBatch = true;
        internal string FileExtension = string.Empty;
        internal string ServerImportPath = string.Empty;
        internal string ApplicationGroup = string.Empty;
        internal string Application = string.Empty;
        internal string[][] IndexFieldMapping = new string[0][]; // onDemand, KofaxField

        /// <summary>
        /// Reads version 0 in exactly the order Serialize writes it. Any error, including an
        /// unknown version or a truncated stream, resets every field to the defaults below, so a
        /// load never ends with a mix of read and default values.
        /// </summary>
        private ExporterSettings(string stringId, Stream input)
        {
            using (Deserializer reader = new Deserializer(input))
            {
                try
                {
                    int version = reader.ReadInt32();
                    if (0 == version)
                    {
                        ImageFilePath = reader.ReadString();
                        IndexFilePath = reader.ReadString();
                        FileType = reader.ReadGuid();
                        ArdPerBatch = reader.ReadBoolean();
                        FileExtension = reader.ReadString();
                        ServerImportPath = reader.ReadString();
                        ApplicationGroup = reader.ReadString();
                        Application = reader.ReadString();
                        CodePage = reader.ReadInt32();
                        // The row count comes first, followed by the two strings of each row.
                        IndexFieldMapping = new string[reader.ReadInt32()][];
                        for (int i = 0; i < IndexFieldMapping.Length; i++)
                        {
                            IndexFieldMapping[i] = new string[2];
                            IndexFieldMapping[i][0] = reader.ReadString();
                            IndexFieldMapping[i][1] = reader.ReadString();
                        }
                        DeleteImported = reader.ReadBoolean();
                    }
                    else
                    {
                        throw new Exception(stringId + ": Deserialization: Unexpected version.");
                    }
                }
                catch (Exception)
                {
                    ImageFilePath = string.Empty;
                    IndexFilePath = string.Empty;
                    FileType = new Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}");
                    ArdPerBatch = true;
                    FileExtension = "out";
                    ServerImportPath = string.Empty;
                    ApplicationGroup = string.Empty;
                    Application = string.Empty;
                    // The system's default ANSI code page.
                    CodePage = System.Text.Encoding.Default.CodePage;
                    IndexFieldMapping = new string[0][];
                    DeleteImported = false;
                }
            }
        }

        internal static ExporterSettings Deserialize(string stringId, Stream input)
        {
            return new ExporterSettings(stringId, input);
        }

        /// <summary>
        /// Writes the version 0 first, then the fields in the order the constructor reads them.
        /// Adding a field needs a new version number and a matching read branch.
        /// </summary>
        internal void Serialize(string stringId, Stream output)
        {
            using (Serializer writer = new Serializer(output))
            {
                writer.Write(0);

                writer.Write(ImageFilePath);
                writer.Write(IndexFilePath);
                writer.Write(FileType);
                writer.Write(ArdPerBatch);
                writer.Write(FileExtension);
                writer.Write(ServerImportPath);
                writer.Write(ApplicationGroup);
                writer.Write(Application);
                writer.Write(CodePage);
                writer.Write(IndexFieldMapping.Length);
                foreach (string[] indexFieldMapping in IndexFieldMapping)
                {
                    writer.Write(indexFieldMapping[0]);
                    writer.Write(indexFieldMapping[1]);
                }
                writer.Write(DeleteImported);
            }
        }

        /// <summary>
        /// Saves the activation settings, then shows the setup dialog filled with the current
        /// values. The fields change only on OK, so Cancel keeps the old settings.
        /// </summary>
        internal void Setup(string stringId, IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            ExportConnectorSettings.CreateInstance(stringId, licenseData.SerialNumber, Utilities.LicenseLevel(licenseData));
            ExportConnectorSettings.Instance.Save();

            SetupDialog dlg = new SetupDialog(string.Empty, exporters, job, releaseData, licenseData);
            dlg.ImageFilePath = ImageFilePath;
            dlg.IndexFilePath = IndexFilePath;
            dlg.FileType = FileType;
            dlg.ArdPerBatch = ArdPerBatch;
            dlg.FileExtension = FileExtension;
            dlg.ServerImportPath = ServerImportPath;
            dlg.ApplicationGroup = ApplicationGroup;
            dlg.Application = Application;
            dlg.CodePage = CodePage;
            dlg.IndexFieldMapping = IndexFieldMapping;
            dlg.DeleteImported = DeleteImported;

            if (DialogResult.OK == dlg.ShowDialog())
            {
                ImageFilePath = dlg.ImageFilePath;
                IndexFilePath = dlg.IndexFilePath;
                FileType = dlg.FileType;
                ArdPerBatch = dlg.ArdPerBatch;
                FileExtension = dlg.FileExtension;
                ServerImportPath = dlg.ServerImportPath;
                ApplicationGroup = dlg.ApplicationGroup;
                Application = dlg.Application;
                CodePage = dlg.CodePage;
                IndexFieldMapping = dlg.IndexFieldMapping;
                DeleteImported = dlg.DeleteImported;
            }
            dlg.Dispose();
        }
    }
}
