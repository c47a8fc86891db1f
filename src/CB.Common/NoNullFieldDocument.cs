using System.Collections.Generic;

using Kofax.Eclipse.Base;

namespace CB.Common
{
    /// <summary>
    /// The same document, but an index value the host gives as null comes back as empty text.
    /// </summary>
    public class NoNullFieldDocument : IDocument
    {
        private readonly IDocument m_Document;

        public NoNullFieldDocument(IDocument document)
        {
            m_Document = document;
        }

        public int Number { get { return m_Document.Number; } }

        public IList<IPage> Pages { get { return m_Document.Pages; } }

        public string GetIndexDataValue(string label)
        {
            return m_Document.GetIndexDataValue(label) ?? string.Empty;
        }
    }
}
