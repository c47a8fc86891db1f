/*
 * Shows the host's serial number read-only and, on Activate, puts the trimmed code into the shared
 * ExportConnectorSettings instance, saves it to its file, and closes with OK only when that
 * instance then reports activation. ExportConnectorSettings.CreateInstance must have run before
 * Activate is pressed, since the handler goes through Instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Kofax.Eclipse.Base;

namespace CB.Common
{
    /// <summary>
    /// Shows the host's serial number and takes an activation code; a refused code is said in a
    /// message and the dialog stays open.
    /// </summary>
    public class ActivationDialog : XtraForm
    {
        /// <summary>
        /// This is a field, unlike the other controls, because ActivationCode reads and writes it
        /// after construction.
        /// </summary>
        private readonly TextEdit txtActivationCode = new TextEdit();

        public ActivationDialog(IApplication licenseData)
        {
            TextEdit txtSerialNumber = new TextEdit();
            txtSerialNumber.ReadOnly = true;
            txtSerialNumber.Text = licenseData.SerialNumber;
            SimpleButton btnActivate = new SimpleButton();
            btnActivate.Text = "&Activate";
            btnActivate.Click += new EventHandler(btnActivate_Click);
            SimpleButton btnCancel = new SimpleButton();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;

            AddRow(0, "Serial number:", txtSerialNumber);
            AddRow(1, "Activation &code:", txtActivationCode);
            btnActivate.Location = new Point(248, 72);
            btnCancel.Location = new Point(329, 72);
            Controls.Add(btnActivate);
            Controls.Add(btnCancel);

            AcceptButton = btnActivate;
            CancelButton = btnCancel;
            ClientSize = new Size(416, 107);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            IconOptions.ShowIcon = false;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Activation";
        }

        public string ActivationCode
        {
            // Trimmed, so a pasted code with surrounding spaces or a line break is stored without
            // them.
            get { return txtActivationCode.Text.Trim(); }
            set { txtActivationCode.Text = value; }
        }

        private void AddRow(int row, string caption, TextEdit edit)
        {
            LabelControl label = new LabelControl();
            label.Text = caption;
            // Rows are 26 pixels apart and each label sits 3 pixels below its box's top: row 1
            // puts the label at y 41 and the box at y 38.
            label.Location = new Point(12, 15 + row * 26);
            edit.Location = new Point(124, 12 + row * 26);
            edit.Size = new Size(280, 20);
            Controls.Add(label);
            Controls.Add(edit);
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            ExportConnectorSettings.Instance.ActivationCode = ActivationCode;
            // The code is saved before it is checked, so a refused code is still written and is
            // read back by the next CreateInstance for the same id.
            ExportConnectorSettings.Instance.Save();
            if (ExportConnectorSettings.Instance.CheckActivated())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                XtraMessageBox.Show("The activation code is not valid.", Text);
            }
        }
    }
}
