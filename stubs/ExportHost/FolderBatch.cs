// Stand-in for the document-capture host's batch and job: a batch is a folder whose subfolders are
// its documents, in name order; a document's image files are its pages, in name order, and its
// fields.txt holds Label=Value lines. The job's index fields are the labels found there.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using Kofax.Eclipse.Base;

namespace ExportHost
{
    public class FolderBatch : IBatch, IJob
    {
        private readonly List<IDocument> m_Documents = new List<IDocument>();
        private readonly List<IIndexField> m_IndexFields = new List<IIndexField>();

        public FolderBatch(string folder)
        {
            Name = Path.GetFileName(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar));
            foreach (string documentFolder in SortedByName(Directory.GetDirectories(folder)))
            {
                FolderDocument document = new FolderDocument(m_Documents.Count + 1, documentFolder);
                m_Documents.Add(document);
                foreach (KeyValuePair<string, string> field in document.Fields)
                {
                    if (!m_IndexFields.Exists(indexField => indexField.Label == field.Key))
                    {
                        m_IndexFields.Add(new IndexField(field.Key));
                    }
                }
            }
        }

        public string Name { get; private set; }
        public int DocumentCount { get { return m_Documents.Count; } }
        public IList<IDocument> Documents { get { return m_Documents; } }
        public IIndexField[] IndexFields { get { return m_IndexFields.ToArray(); } }

        internal static string[] SortedByName(string[] paths)
        {
            Array.Sort(paths, StringComparer.Ordinal);
            return paths;
        }

        /// <summary>
        /// The key=value lines of a text file, in file order; a line without '=' is skipped.
        /// </summary>
        internal static List<KeyValuePair<string, string>> ReadKeyValueFile(string fileName)
        {
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            if (File.Exists(fileName))
            {
                foreach (string line in File.ReadAllLines(fileName))
                {
                    string[] pair = line.Split(new char[] { '=' }, 2);
                    if (2 == pair.Length)
                    {
                        pairs.Add(new KeyValuePair<string, string>(pair[0], pair[1]));
                    }
                }
            }
            return pairs;
        }

        private class IndexField : IIndexField
        {
            internal IndexField(string label)
            {
                Label = label;
            }

            public string Label { get; private set; }
        }
    }

    public class FolderDocument : IDocument
    {
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".bmp", ".tif" };

        private readonly List<IPage> m_Pages = new List<IPage>();

        internal FolderDocument(int number, string folder)
        {
            Number = number;
            foreach (string fileName in FolderBatch.SortedByName(Directory.GetFiles(folder)))
            {
                if (Array.IndexOf(ImageExtensions, Path.GetExtension(fileName).ToLowerInvariant()) >= 0)
                {
                    m_Pages.Add(new FilePage(fileName));
                }
            }
            Fields = FolderBatch.ReadKeyValueFile(Path.Combine(folder, "fields.txt"));
        }

        internal List<KeyValuePair<string, string>> Fields { get; private set; }

        public int Number { get; private set; }
        public IList<IPage> Pages { get { return m_Pages; } }

        /// <summary>
        /// Null where the document has no value for the label.
        /// </summary>
        public string GetIndexDataValue(string label)
        {
            foreach (KeyValuePair<string, string> field in Fields)
            {
                if (field.Key == label)
                {
                    return field.Value;
                }
            }
            return null;
        }

        private class FilePage : IPage
        {
            private readonly string m_FileName;

            internal FilePage(string fileName)
            {
                m_FileName = fileName;
            }

            public Image Image { get { return Image.FromFile(m_FileName); } }
        }
    }
}
