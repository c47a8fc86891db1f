using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace CB.Common
{
    public static class SupraMessageBox
    {
        /// <summary>
        /// Asks a Yes/No question and returns the answer.
        /// </summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption)
        {
            return XtraMessageBox.Show(text, caption, MessageBoxButtons.YesNo);
        }
    }
}
