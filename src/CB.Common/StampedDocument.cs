/*
 * Wraps a host document so that every page image it hands out carries a centred red DEMONSTRATION
 * stamp, while the number and index values pass straight through. The constructor wraps each page
 * once, in the source's order, and each read of a wrapped page's Image builds a fresh stamped
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Kofax.Eclipse.Base;

namespace CB.Common
{
    /// <summary>
    /// The same document, but each page's image comes back as a copy with a demonstration stamp
    /// drawn across it.
    /// </summary>
    public class StampedDocument : IDocument
    {
        private const string Stamp = "DEMONSTRATION";

        private readonly IDocument m_Document;
        private readonly IList<IPage> m_Pages = new List<IPage>();

        public StampedDocument(IDocument document)
        {
            m_Document = document;
            // Pages are wrapped only here, so pages added to the source document afterwards do not
            // appear in Pages.
            foreach (IPage page in document.Pages)
            {
                m_Pages.Add(new StampedPage(page));
            }
        }

        public int Number { get { return m_Document.Number; } }

        public IList<IPage> Pages { get { return m_Pages; } }

        public string GetIndexDataValue(string label)
        {
            return m_Document.GetIndexDataValue(label);
        }

        private class StampedPage : IPage
        {
            private readonly IPage m_Page;

            internal StampedPage(IPage page)
            {
                m_Page = page;
            }

            /// <summary>
            /// The copy is a full-colour bitmap, so the stamp can be drawn whatever the original's
            /// pixel format.
            /// </summary>
            public Image Image
            {
                get
                {
                    // The host's image is disposed once it is copied, so each read fetches it
                    // again, and the caller owns the returned copy.
                    using (Image original = m_Page.Image)
                    {
                        Bitmap copy = new Bitmap(original.Width, original.Height);
                        // The letter height is a tenth of the page width, with a floor of 8
                        // pixels: a 2480-pixel-wide page gets 248-pixel letters, and a
                        // 50-pixel-wide one gets 8 rather than 5.
                        using (Graphics graphics = Graphics.FromImage(copy))
                        using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(8, copy.Width / 10), GraphicsUnit.Pixel))
                        using (StringFormat format = new StringFormat())
                        {
                            // The explicit width and height draw the original pixel for pixel, so
                            // a source with a different resolution is not rescaled.
                            graphics.DrawImage(original, 0, 0, original.Width, original.Height);
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            graphics.DrawString(Stamp, font, Brushes.Red, new RectangleF(0, 0, copy.Width, copy.Height), format);
                        }
                        return copy;
                    }
                }
            }
        }
    }
}
