/*
 * Moves each exported document's image file into an image folder and describes it with GROUP_
 * entries in an ARD index file, which is written under a .tmp name while it is open. Open stores
 * the settings, creates both folders and, in per-batch mode, starts one index file for the whole
 * release. ExportDocument appends one document; in per-document mode it creates and finishes a
 * separate index file each time. Close finishes or discards the current index file and can purge
 * file sets that are already marked processed. On success the .tmp file is renamed to .ind, and an
 * empty file with the bare ARD name is created beside it. Open must run before ExportDocument,
 * because the writer, names and folders all come from it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using CB.Common;

namespace CB_IBMOnDemandKxp.OnDemand
{
    /// <summary>
    /// One instance holds the state of one release session; the values stored by Open stay fixed
    /// until the next Open.
    /// </summary>
    internal class OnDemandConnector
    {
        /// <summary>
        /// Guards Close so its cleanup runs once per Open; a second Close, or a Close with no Open
        /// before it, does nothing.
        /// </summary>
        private bool m_Connected = false;

        /// <summary>
        /// True writes every document into the one index file opened by Open; false gives each
        /// document its own file inside ExportDocument.
        /// </summary>
        private bool m_ArdPerBatch;
        private string m_ImageFileExtension;
        private string m_ServerImportPath;
        private string m_ApplicationGroup;
        private string m_Application;
        /// <summary>
        /// Sets both the text encoding of the index file and its CODEPAGE: line, so the two always
        /// agree.
        /// </summary>
        private int m_CodePage;
        /// <summary>
        /// When true, Close deletes every file set whose index file has been renamed with a .prc
        /// suffix, whether or not the release succeeded.
        /// </summary>
        private bool m_DeleteImported;

        internal void Open
        (
            bool ardPerBatch,
            string imageFilePath,
            string imageFileExtension,
            string indexFilePath,
            string serverImportPath,
            string applicationGroup,
            string application,
            int codePage,
            bool deleteImported
        )
        {
            // Ends any previous session as failed before the fields are overwritten, so its
            // unfinished .tmp file and moved images are deleted using the old names and folders.
            Close(false);

            m_ArdPerBatch = ardPerBatch;
            m_BatchImageFilePath = imageFilePath;
            // A leading dot is dropped, so image names don't double it and DeleteParamFiles finds them.
            m_ImageFileExtension = imageFileExtension.TrimStart(new char[] { '.' });
            m_BatchIndexFilePath = indexFilePath;
            m_ServerImportPath = serverImportPath;
            m_ApplicationGroup = applicationGroup;
            m_Application = application;
            m_CodePage = codePage;
            m_DeleteImported = deleteImported;

            // Both folders are created first because CreateArd opens a file in the index folder
            // and SaveImageFile moves files into the image folder.
            Utilities.CreateDirectory(m_BatchImageFilePath);
            Utilities.CreateDirectory(m_BatchIndexFilePath);

            if (ardPerBatch)
            {
                CreateArd();
            }

            // Set last, so if a step above throws, the connector stays closed and a later Close
            // does nothing.
            m_Connected = true;
        }

        internal void Close(bool succeeded)
        {
            if (m_Connected)
            {
                // In per-batch mode the file is still open here. In per-document mode each file
                // was already finished, so it is closed again only on failure, to release a file
                // left half-written by a failing ExportDocument.
                if (m_ArdPerBatch || !succeeded)
                {
                    CloseArd(succeeded);
                }

                if (!succeeded)
                {
                    // Discards the current file set. The name is empty once the last per-document
                    // file has finished, and then nothing is deleted.
                    DeleteParamFiles(m_ArdFileName);
                }

                if (m_DeleteImported)
                {
                    DeleteImported();
                }

                m_Connected = false;
            }
        }

        /// <summary>
        /// The bare ARD name, which is also the prefix of every image name saved for it.
        /// </summary>
        private string m_ArdFileName = string.Empty;
        private string m_BatchImageFilePath = string.Empty;
        private string m_BatchIndexFilePath = string.Empty;
        /// <summary>
        /// Index folder plus ARD name. The file is written as this name plus .tmp, renamed to this
        /// name plus .ind, and a bare marker with exactly this name is created.
        /// </summary>
        private string m_ArdFullFileName = string.Empty;

        private System.IO.FileStream m_ArdStream = null;
        private StreamWriter m_ArdWriter = null;

        private void CreateArd()
        {
            // Loops until no marker file with the name exists. The name changes only when the
            // clock reaches the next second, so a second document within the same second waits
            // here. For example, group G, application A and host PC-01 give
            // C.B.G.A.<yyyyMMddHHmmss>.PC01.ARD.
            do
            {
                m_ArdFileName = string.Format
                (
                    "C.B.{0}.{1}.{2:yyyyMMddHHmmss}.{3}.ARD",
                    m_ApplicationGroup,
                    m_Application,
                    DateTime.Now,
                    ToAlphaNum(Utilities.ComputerName)
                );
                m_ArdFullFileName = System.IO.Path.Combine(m_BatchIndexFilePath, m_ArdFileName);
            }
            while (System.IO.File.Exists(m_ArdFullFileName));

            // FileMode.Create overwrites a leftover .tmp file that has the same name.
            m_ArdStream = System.IO.File.Open(m_ArdFullFileName + ".tmp", System.IO.FileMode.Create);
            m_ArdWriter = new StreamWriter(m_ArdStream, System.Text.Encoding.GetEncoding(m_CodePage));

            m_ArdWriter.WriteLine("COMMENT:");
            m_ArdWriter.WriteLine("COMMENT: DorreNia IBM Content Manager OnDemand Export Connector, Version = " + Utilities.GetAssemblyVersion(this.GetType()));
            m_ArdWriter.WriteLine("COMMENT:");
            // These header lines are written once per index file, before any document entries.
            m_ArdWriter.WriteLine("CODEPAGE:" + m_CodePage.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Removes every character other than ASCII letters and digits, so 'PC-01' becomes 'PC01'
        /// and a host name cannot add dots to the dot-separated file name.
        /// </summary>
        private static string ToAlphaNum(string value)
        {
            return Regex.Replace(value, "[^a-zA-Z0-9]", string.Empty);
        }

        internal void ExportDocument
        (
            Kofax.Eclipse.Base.IDocument doc,
            string imageFileName,
            IDictionary<string, string> indexData
        )
        {
            if (!m_ArdPerBatch)
            {
                CreateArd();
            }

            // The image is moved, not copied, and the returned bare name is what the index
            // records.
            imageFileName = SaveImageFile(doc.Number, imageFileName, m_ArdPerBatch);

            m_ArdWriter.WriteLine("COMMENT:");
            m_ArdWriter.WriteLine("COMMENT: Document #" + doc.Number.ToString(CultureInfo.InvariantCulture));
            m_ArdWriter.WriteLine("COMMENT:");

            // Writes one name/value pair per mapped field, in the dictionary's enumeration order.
            foreach (KeyValuePair<string, string> indexDataMapping in indexData)
            {
                m_ArdWriter.WriteLine("GROUP_FIELD_NAME:" + indexDataMapping.Key);
                m_ArdWriter.WriteLine("GROUP_FIELD_VALUE:" + indexDataMapping.Value);
            }

            m_ArdWriter.WriteLine("GROUP_OFFSET:0");
            m_ArdWriter.WriteLine("GROUP_LENGTH:0");

            // With no server path, the bare image name is used. Otherwise a forward slash is added
            // unless the path already ends in one, so '/import' and 'X.ARD.tif' give
            // '/import/X.ARD.tif'.
            string fileName =
                string.IsNullOrEmpty(m_ServerImportPath)
                    ? imageFileName
                    : m_ServerImportPath.Replace('\\', '/').EndsWith("/")
                        ? m_ServerImportPath + imageFileName
                        : m_ServerImportPath + "/" + imageFileName;

            m_ArdWriter.WriteLine("GROUP_FILENAME:" + fileName);

            if (!m_ArdPerBatch)
            {
                CloseArd(true);
                // The name is cleared, so a later failure doesn't delete this finished document.
                m_ArdFileName = string.Empty;
            }
        }

        /// <summary>
        /// The writer is closed before the stream so its buffered text reaches the file. On failure
        /// the .tmp file is left in place for DeleteParamFiles to remove.
        /// </summary>
        private void CloseArd(bool succeeded)
        {
            if (m_ArdWriter != null)
            {
                m_ArdWriter.Close();
                m_ArdWriter = null;
            }

            if (m_ArdStream != null)
            {
                m_ArdStream.Close();
                m_ArdStream = null;
            }

            if (succeeded)
            {
                System.IO.File.Move(m_ArdFullFileName + ".tmp", m_ArdFullFileName + ".ind");
                // Creates an empty marker named after the bare ARD; CreateArd's loop checks for
                // this same name.
                using (var stream = System.IO.File.Create(m_ArdFullFileName)) { }
            }
        }

        private string SaveImageFile
        (
            int documentNumber,
            string sourceFileName,
            bool ardPerBatch
        )
        {
            // Per batch the document number is added with five digits, e.g. "X.ARD" and 7 give
            // "X.ARD.00007.tif"; per document the name is just "X.ARD.tif".
            string fileName = string.Format
            (
                ardPerBatch ? "{0}.{1:D5}{2}" : "{0}{2}",
                m_ArdFileName,
                documentNumber,
                "." + m_ImageFileExtension
            );

            // File.Move throws if the target already exists.
            System.IO.File.Move(sourceFileName, Path.Combine(m_BatchImageFilePath, fileName));

            return fileName;
        }

        /// <summary>
        /// For each .prc file in the index folder, strips .prc and a following .ind, so
        /// 'X.ARD.ind.prc' becomes 'X.ARD', and deletes that file set. Any error ends the scan
        /// silently, so Close still completes.
        /// </summary>
        private void DeleteImported()
        {
            try
            {
                foreach (string fileName in Directory.GetFiles(m_BatchIndexFilePath, "*.prc"))
                {
                    string name = Path.GetFileNameWithoutExtension(fileName);
                    if (".ind" == Path.GetExtension(name))
                    {
                        name = Path.GetFileNameWithoutExtension(name);
                    }
                    DeleteParamFiles(name);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deletes images whose names start with the prefix and end in the image extension, then
        /// the index file in each state it can take: marker, .tmp, .ind and the .PRC forms. An
        /// empty name does nothing.
        /// </summary>
        private void DeleteParamFiles(string paramFileName)
        {
            if (!string.IsNullOrEmpty(paramFileName))
            {
                foreach (string fileName in Directory.GetFiles(m_BatchImageFilePath, paramFileName + "*." + m_ImageFileExtension))
                {
                    System.IO.File.Delete(fileName);
                }

                string paramFile = System.IO.Path.Combine(m_BatchIndexFilePath, paramFileName);
                foreach (string fileName in new string[] { paramFile, paramFile + ".tmp", paramFile + ".ind", paramFile + ".PRC", paramFile + ".ind.PRC" })
                {
                    if (System.IO.File.Exists(fileName))
                    {
                        System.IO.File.Delete(fileName);
                    }
                }
            }
        }
    }
}
