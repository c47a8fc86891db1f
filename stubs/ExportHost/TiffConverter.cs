// Stand-in for the document-capture host's TIFF file type: draws a document's pages one below the
// other into one image and saves it as TIFF (libgdiplus writes no multi-page TIFF). Its own setup
// asks whether to write black and white, kept in the release data.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Kofax.Eclipse.Base;

namespace ExportHost
{
    public class TiffConverter : IDocumentOutputConverter
    {
        internal const string BlackAndWhiteKey = "TIFF.BlackAndWhite";

        private readonly IDictionary<string, string> m_ReleaseData;

        /// <summary>
        /// releaseData is the host's, the same that Setup is given.
        /// </summary>
        public TiffConverter(IDictionary<string, string> releaseData)
        {
            m_ReleaseData = releaseData;
        }

        public Guid Id { get { return new Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}"); } }
        public string Name { get { return "TIFF"; } }
        public bool IsCustomizable { get { return true; } }
        public string DefaultExtension { get { return "tif"; } }

        public void Setup(IJob job, IDictionary<string, string> releaseData)
        {
            DialogResult answer = MessageBox.Show("Write black and white images?", Name, MessageBoxButtons.YesNo);
            releaseData[BlackAndWhiteKey] = (DialogResult.Yes == answer).ToString();
        }

        public void Convert(IDocument document, string fileName)
        {
            List<Image> images = new List<Image>();
            try
            {
                int width = 0;
                int height = 0;
                foreach (IPage page in document.Pages)
                {
                    Image image = page.Image;
                    images.Add(image);
                    width = Math.Max(width, image.Width);
                    height += image.Height;
                }
                using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.Clear(Color.White);
                        int top = 0;
                        foreach (Image image in images)
                        {
                            graphics.DrawImage(image, 0, top, image.Width, image.Height);
                            top += image.Height;
                        }
                    }
                    string blackAndWhite;
                    if (m_ReleaseData.TryGetValue(BlackAndWhiteKey, out blackAndWhite) && bool.Parse(blackAndWhite))
                    {
                        ToBlackAndWhite(bitmap);
                    }
                    bitmap.Save(fileName, ImageFormat.Tiff);
                }
            }
            finally
            {
                foreach (Image image in images)
                {
                    image.Dispose();
                }
            }
        }

        /// <summary>
        /// Each pixel becomes black where its luminance is below half, else white.
        /// </summary>
        private static void ToBlackAndWhite(Bitmap bitmap)
        {
            Rectangle area = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData data = bitmap.LockBits(area, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                int[] pixels = new int[data.Stride / 4 * data.Height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                for (int i = 0; i < pixels.Length; i++)
                {
                    Color color = Color.FromArgb(pixels[i]);
                    int luminance = (299 * color.R + 587 * color.G + 114 * color.B) / 1000;
                    pixels[i] = (luminance < 128 ? Color.Black : Color.White).ToArgb();
                }
                Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }
    }
}
