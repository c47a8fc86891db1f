/*
 * Edits one row of the index field mapping, which pairs a typed archive field name with a field
 * picked from a fixed list. The caller passes the whole mapping and the row index, or -1 for a new
 * row. OK closes the dialog only when the name is not blank, a field is selected, and no other row
 * already uses the name, compared case-insensitively. The caller reads the result through
 * OnDemandField and KofaxField.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace CB_IBMOnDemandKxp_3._3.Dialogs
{
    public partial class IndexFieldMappingDialog : XtraForm
    {
        /// <summary>
        /// Read only for the duplicate-name check; the dialog never changes it.
        /// </summary>
        private readonly string[][] m_IndexFieldMapping;
        private readonly int m_FieldIndex;

        internal string OnDemandField { get { return txtDestination.Text.Trim(); } }
        internal string KofaxField { get { return lstKofaxField.Text.Trim(); } }

        public IndexFieldMappingDialog(string[] kofaxFields, string[][] indexFieldMapping, int fieldIndex)
        {
            m_IndexFieldMapping = indexFieldMapping;
            m_FieldIndex = fieldIndex;

            InitializeComponent();

            lstKofaxField.Properties.Items.Clear();
            lstKofaxField.Properties.Items.AddRange(kofaxFields);

            // -1 means a new row, so both controls start empty.
            if (-1 != fieldIndex)
            {
                txtDestination.Text = indexFieldMapping[fieldIndex][0];
                lstKofaxField.Text = indexFieldMapping[fieldIndex][1];
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string onDemandFieldName = this.txtDestination.Text.Trim();
                if (string.IsNullOrEmpty(onDemandFieldName))
                {
                    txtDestination.Focus();
                    throw new Exception("A field name must be provided.");
                }

                if (-1 == lstKofaxField.SelectedIndex)
                {
                    lstKofaxField.Focus();
                    throw new Exception("A field must be selected.");
                }

                for (int i = 0; i < m_IndexFieldMapping.Length; i++)
                {
                    // The edited row is skipped, so a row may keep its own name. Renaming row 2 to
                    // 'DATE' fails when row 0 already holds 'date'.
                    if (i != m_FieldIndex && String.Compare(onDemandFieldName, m_IndexFieldMapping[i][0], true) == 0)
                    {
                        txtDestination.Focus();
                        throw new Exception(string.Format("The field name {0} is already assigned.", onDemandFieldName));
                    }
                }

                // Closes the modal dialog. When an error is thrown, the dialog stays open, shows
                // the message and keeps focus on the control at fault.
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                XtraMessageBox.Show(exc.Message, this.Text);
            }
        }
    }
}
