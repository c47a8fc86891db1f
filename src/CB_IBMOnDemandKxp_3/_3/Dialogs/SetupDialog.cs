/*
 * Edits export settings in a modal DevExpress form whose internal properties each read and write
 * one control, so the controls are the only store of the values. The constructor fills the file
 * type and code page lists from the exporters and the platform encodings, and gathers the job's
 * index field labels for the mapping dialog. OK runs ValidateExportSettings and keeps the form
 * open, showing a message, on the first field that fails. Load subscribes to the settings'
 * Activated and Expired events, which refresh the caption and the activate button, and FormClosing
 * unsubscribes them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Kofax.Eclipse.Base;
using CB.Common;


namespace CB_IBMOnDemandKxp_3._3.Dialogs
{
	public class SetupDialog : XtraForm
	{
		#region Import Index Setup

		internal string ImageFilePath
		{
			get { return txtImageFilePath.Text.Trim(); }
			set { txtImageFilePath.Text = value.Trim(); }
		}

		internal string IndexFilePath
		{
			get { return txtIndexFilePath.Text.Trim(); }
			set { txtIndexFilePath.Text = value.Trim(); }
		}
		#endregion

		#region File Type Setup

		internal Guid FileType
		{
			// Needs a selected item; ValidateExportSettings checks for one before OK can close the
			// form.
			get { return ((FileType) lstFileType.SelectedItem).Id; }
			set
			{
				// The selection is cleared first, so a Guid that matches no entry leaves nothing
				// selected, and validation then reports the file type as undefined.
				lstFileType.SelectedIndex = -1;
				foreach (FileType item in m_FileType)
				{
					if (value == item.Id)
					{
						lstFileType.SelectedItem = item;
						return;
					}
				}
			}
		}

		internal bool ArdPerBatch
		{
			// Radio index 0 is "Per batch" and 1 is "Per document", as the designer orders the
			// items.
			get { return 0 == radARD.SelectedIndex; }
			set { radARD.SelectedIndex = value ? 0 : 1; }
		}

		internal string FileExtension
		{
			get { return txtFileExtension.Text.Trim(); }
			set { txtFileExtension.Text = value.Trim(); }
		}
		#endregion

		#region Server Setup

		internal string ServerImportPath
		{
			get { return txtServerImportPath.Text.Trim(); }
			set { txtServerImportPath.Text = value.Trim(); }
		}

		internal string ApplicationGroup
		{
			get { return txtApplicationGroup.Text.Trim(); }
			set { txtApplicationGroup.Text = value.Trim(); }
		}

		internal string Application
		{
			get { return txtApplication.Text.Trim(); }
			set { txtApplication.Text = value.Trim(); }
		}

		internal int CodePage
		{
			// Throws on text that is not an integer; ValidateExportSettings reads this inside its
			// try block and turns that into the code page message.
			get { return Convert.ToInt32(lstCodePage.Text.Trim()); }
			set { lstCodePage.Text = value.ToString(); }
		}

		internal string[][] IndexFieldMapping
		{
			get
			{
				// One row per top-level node, in display order, holding [OnDemand column, Express
				// column].
				string[][] retVal = new string[lstMapping.Nodes.Count][];
				for (int i = 0; i < lstMapping.Nodes.Count; i++)
				{
					TreeListNode node = lstMapping.Nodes[i];
					retVal[i] = new string[2];
					retVal[i][0] = (string)node.GetValue(colOnDemand);
					retVal[i][1] = (string)node.GetValue(colExpress);
				}
				return retVal;
			}
			set
			{
				try
				{
					// Clearing also drops the two placeholder nodes the designer adds.
					lstMapping.Nodes.Clear();
					for (int i = 0; i < value.Length; i++)
					{
						// The row is appended with an empty second column, and the Express value
						// is then set on the returned node.
						TreeListNode node = lstMapping.AppendNode(new object[] { value[i][0], "" }, -1);
						node.SetValue(colExpress, value[i][1]);
					}
				}
				catch (Exception)
				{
				}
			}
		}
		#endregion

		internal bool DeleteImported
		{
			get { return chkDeleteImported.Checked; }
			set { chkDeleteImported.Checked = value; }
		}

		#region Form Spezific Code

		private string m_CaptionFormat;
		private readonly List<string> m_IndexFieldNames;
		private readonly IApplication m_LicenseData;
		/// <summary>
		/// Holds the same FileType instances that are in the combo, so the FileType setter can
		/// match the list item by its Id.
		/// </summary>
		private readonly List<FileType> m_FileType;
		private readonly DateTime m_SetupStart;

		internal SetupDialog(string logDirectory, IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
		{
			InitializeComponent();

			// Labels are copied once here and passed as an array to each mapping dialog; a job
			// with null IndexFields gives an empty list.
			m_IndexFieldNames=new List<string>();
			if (null != job.IndexFields)
			{
				foreach (IIndexField item in job.IndexFields)
				{
					m_IndexFieldNames.Add(item.Label);
				}
			}

			m_LicenseData = licenseData;
			m_SetupStart = DateTime.Now;

			m_FileType = new List<FileType>();
			foreach (IExporter exporter in exporters)
			{
				// Only exporters that implement IDocumentOutputConverter become selectable file
				// types.
				if (exporter is IDocumentOutputConverter)
				{
					m_FileType.Add(new FileType(exporter, job, releaseData));
				}
			}
			lstFileType.Properties.Items.AddRange(m_FileType);

			List<int> codepages = new List<int>();
			foreach (EncodingInfo ei in Encoding.GetEncodings())
			{
				codepages.Add(ei.CodePage);
			}
			// Sorting puts the code page numbers in ascending order in the combo.
			codepages.Sort();
			foreach (int codepage in codepages)
			{
				lstCodePage.Properties.Items.Add(codepage);
			}
		}
		#endregion

		#region Form Event Handler

		private void SetupDialog_Load(object sender, EventArgs e)
		{
			System.Windows.Forms.Screen actScreen = System.Windows.Forms.Screen.FromControl(this);

			this.MaximumSize = new System.Drawing.Size(actScreen.WorkingArea.Width, actScreen.WorkingArea.Height);
			this.MinimumSize = new System.Drawing.Size(this.Size.Width, this.Size.Height);

			// The height is capped at 750 and at the working area, and the form is centred in the
			// working area. Example: a working area 1040 high at top 0 gives height 750 and Top =
			// (1040 - 750) / 2 = 145.
			this.Height = Math.Min(750, this.MaximumSize.Height);
			this.Top = actScreen.WorkingArea.Top + (this.MaximumSize.Height - this.Height) / 2;
			this.Left = actScreen.WorkingArea.Left + (this.MaximumSize.Width - this.Width) / 2;

			// The designer caption is a format string with {0} for the version and {1} for a mode
			// suffix. It must be saved before InitExportConnectorSettings overwrites Text, or the
			// placeholders would be lost on later refreshes.
			m_CaptionFormat = Text;

			ExportConnectorSettings.Activated += new EventHandler(OnActivated);
			ExportConnectorSettings.Expired += new EventHandler(OnExpired);
			InitExportConnectorSettings();
		}

		private void SetupDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A new delegate for the same method and target compares equal, so this removes the
			// handlers added in Load and stops the events from calling into a closed form.
			ExportConnectorSettings.Activated -= new EventHandler(OnActivated);
			ExportConnectorSettings.Expired -= new EventHandler(OnExpired);
		}

		private void btnImageFilePath_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();
			fd.SelectedPath = txtImageFilePath.Text;
			if (System.Windows.Forms.DialogResult.OK == fd.ShowDialog())
			{
				txtImageFilePath.Text = fd.SelectedPath;
			}
		}

		private void btnIndexFilePath_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();
			fd.SelectedPath = txtIndexFilePath.Text;
			if (System.Windows.Forms.DialogResult.OK == fd.ShowDialog())
			{
				txtIndexFilePath.Text = fd.SelectedPath;
			}
		}

		private void lstFileType_SelectedIndexChanged(object sender, EventArgs e)
		{
			btnFileType.Enabled = ((FileType)lstFileType.SelectedItem).IsCustomizable;
		}

		private void btnFileType_Click(object sender, EventArgs e)
		{
			((FileType)lstFileType.SelectedItem).Setup();
		}

		private void btnActivate_Click(object sender, EventArgs e)
		{
			// The dialog opens under the same conditions that make the button visible and enabled
			// in InitExportConnectorSettings.
			if (ExportConnectorSettings.Instance.ExpressActivated)
			{
				if ((!ExportConnectorSettings.Instance.IsActivated) || (ExportConnectorSettings.Instance.IsExpiring))
				{
					ActivationDialog dlg = new ActivationDialog(m_LicenseData);
					dlg.ActivationCode = ExportConnectorSettings.Instance.ActivationCode;
					dlg.ShowDialog();
				}
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// Setting None first keeps the form open if validation throws; only a full pass
				// sets OK, which closes the dialog.
				DialogResult = System.Windows.Forms.DialogResult.None;
				ValidateExportSettings();
				DialogResult = System.Windows.Forms.DialogResult.OK;
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(ex.Message, Text);
			}
		}

		private void ValidateExportSettings()
		{
			// The checks run in form order and stop at the first failure, so only that control
			// gets focus and only its message is shown.
			if (string.IsNullOrEmpty(ImageFilePath))
			{
				txtImageFilePath.Focus();
				throw new Exception("The image files folder is not defined.");
			}

			if (string.IsNullOrEmpty(IndexFilePath))
			{
				txtIndexFilePath.Focus();
				throw new Exception("The index files folder is not defined.");
			}

			if (null == lstFileType.SelectedItem)
			{
				lstFileType.Focus();
				throw new Exception("The image file type is not defined.");
			}

			if (string.IsNullOrEmpty(FileExtension))
			{
				txtFileExtension.Focus();
				throw new Exception("The image file extension is not defined.");
			}

			if (string.IsNullOrEmpty(ApplicationGroup))
			{
				txtApplicationGroup.Focus();
				throw new Exception("The application group is not defined.");
			}

			if (string.IsNullOrEmpty(Application))
			{
				txtApplication.Focus();
				throw new Exception("The application is not defined.");
			}

			try
			{
				// Convert.ToUInt16 throws for values above 65535 or below 0, and zero is rejected
				// explicitly. Example: 65001 passes, while 0, 70000 and non-numeric text all end
				// up as "The code page is invalid."
				if (0 == Convert.ToUInt16(CodePage))
				{
					throw new Exception();
				}
			}
			catch (Exception)
			{
				lstCodePage.Focus();
				throw new Exception("The code page is invalid.");
			}
		}

		private void OnActivated(object sender, EventArgs e)
		{
			this.InitExportConnectorSettings();
		}

		private void OnExpired(object sender, EventArgs e)
		{
			this.InitExportConnectorSettings();
		}

		private void InitExportConnectorSettings()
		{
			// The button is shown when not activated or while expiring, and it can be clicked only
			// if ExpressActivated is also true.
			btnActivate.Visible = (!ExportConnectorSettings.Instance.IsActivated) || ExportConnectorSettings.Instance.IsExpiring;
			btnActivate.Enabled = ExportConnectorSettings.Instance.ExpressActivated && btnActivate.Visible;

			// Example suffixes: expiring gives " - Trial mode", plus " (Expired)" once expired;
			// activated and not expiring gives none; otherwise " - Demonstration mode".
			Text = string.Format(m_CaptionFormat, Utilities.GetAssemblyVersion(GetType()), ExportConnectorSettings.Instance.IsExpiring ? " - Trial mode" + (ExportConnectorSettings.Instance.IsExpired ? " (Expired)" : "") : ExportConnectorSettings.Instance.IsActivated ? "" : " - Demonstration mode");
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (System.Windows.Forms.Keys.F1 == keyData)
			{
				Help();
				// Returning true marks F1 as handled, so the base form does not process the key
				// further.
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void SetupDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Help();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			Help();
		}

		private static void Help()
		{
			Process.Start("http://help.example/ibmcmod/ibmcmod-help");
		}

		private void lstMapping_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			// Modify and Delete start disabled in the designer and are enabled only while a node
			// has focus.
			bool enable = (null != lstMapping.FocusedNode);
			System.Windows.Forms.Control[] editControls = new System.Windows.Forms.Control[] { btnMappingModify, btnMappingDelete };
			foreach (System.Windows.Forms.Control control in editControls)
			{
				control.Enabled = enable;
			}
		}

		private void btnMappingAdd_Click(object sender, EventArgs e)
		{
			// The dialog receives the current rows through IndexFieldMapping and a row index of
			// -1, where Modify passes the index of the row being edited.
			IndexFieldMappingDialog dlg = new IndexFieldMappingDialog(m_IndexFieldNames.ToArray(), IndexFieldMapping, -1);
			if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
			{
				TreeListNode node = lstMapping.AppendNode(new object[] { dlg.OnDemandField, "" }, -1);
				node.SetValue(colExpress, dlg.KofaxField);
				lstMapping.FocusedNode = node;
			}
			dlg.Dispose();

		}

		private void lstMapping_DoubleClick(object sender, EventArgs e)
		{
			btnMappingModify.PerformClick();
		}

		private void btnMappingModify_Click(object sender, EventArgs e)
		{
			if (null != lstMapping.FocusedNode)
			{
				// The loop finds the focused node's position among top-level nodes so the dialog
				// gets that index.
				for (int i = 0; i < lstMapping.Nodes.Count; i++)
				{
					if (lstMapping.Nodes[i] == lstMapping.FocusedNode)
					{
						IndexFieldMappingDialog dlg = new IndexFieldMappingDialog(m_IndexFieldNames.ToArray(), IndexFieldMapping, i);
						// On cancel the dialog is disposed and the row is left unchanged.
						if (System.Windows.Forms.DialogResult.OK != dlg.ShowDialog())
						{
							dlg.Dispose();
							break;
						}
						lstMapping.FocusedNode[colOnDemand] = dlg.OnDemandField;
						lstMapping.FocusedNode[colExpress] = dlg.KofaxField;
						dlg.Dispose();
						return;
					}
				}
			}

		}

		private void btnMappingDelete_Click(object sender, EventArgs e)
		{
			if (null != lstMapping.FocusedNode)
			{
				lstMapping.Nodes.Remove(lstMapping.FocusedNode);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer Code

		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grpFolders = new DevExpress.XtraEditors.GroupControl();
			this.btnIndexFilePath = new DevExpress.XtraEditors.SimpleButton();
			this.txtIndexFilePath = new DevExpress.XtraEditors.TextEdit();
			this.lblIndexFilePath = new DevExpress.XtraEditors.LabelControl();
			this.btnImageFilePath = new DevExpress.XtraEditors.SimpleButton();
			this.txtImageFilePath = new DevExpress.XtraEditors.TextEdit();
			this.lblImageFilePath = new DevExpress.XtraEditors.LabelControl();
			this.grpExport = new DevExpress.XtraEditors.GroupControl();
			this.btnMappingDelete = new DevExpress.XtraEditors.SimpleButton();
			this.btnMappingModify = new DevExpress.XtraEditors.SimpleButton();
			this.btnMappingAdd = new DevExpress.XtraEditors.SimpleButton();
			this.lstFileType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.btnFileType = new DevExpress.XtraEditors.SimpleButton();
			this.lstMapping = new DevExpress.XtraTreeList.TreeList();
			this.colOnDemand = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colExpress = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.lblIndexFields = new DevExpress.XtraEditors.LabelControl();
			this.lstCodePage = new DevExpress.XtraEditors.ComboBoxEdit();
			this.txtApplication = new DevExpress.XtraEditors.TextEdit();
			this.txtApplicationGroup = new DevExpress.XtraEditors.TextEdit();
			this.txtServerImportPath = new DevExpress.XtraEditors.TextEdit();
			this.txtFileExtension = new DevExpress.XtraEditors.TextEdit();
			this.lblCodePage = new DevExpress.XtraEditors.LabelControl();
			this.lblApplication = new DevExpress.XtraEditors.LabelControl();
			this.lblApplicationGroup = new DevExpress.XtraEditors.LabelControl();
			this.lblServerImportPath = new DevExpress.XtraEditors.LabelControl();
			this.lblFileExtension = new DevExpress.XtraEditors.LabelControl();
			this.lblARD = new DevExpress.XtraEditors.LabelControl();
			this.lblFileType = new DevExpress.XtraEditors.LabelControl();
			this.radARD = new DevExpress.XtraEditors.RadioGroup();
			this.grpImportedBatches = new DevExpress.XtraEditors.GroupControl();
			this.chkDeleteImported = new DevExpress.XtraEditors.CheckEdit();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnActivate = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.timerInit = new System.Windows.Forms.Timer(this.components);
			this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.grpFolders)).BeginInit();
			this.grpFolders.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtIndexFilePath.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtImageFilePath.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpExport)).BeginInit();
			this.grpExport.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lstFileType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lstMapping)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lstCodePage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtApplication.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtApplicationGroup.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtServerImportPath.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileExtension.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radARD.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpImportedBatches)).BeginInit();
			this.grpImportedBatches.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkDeleteImported.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// grpFolders
			// 
			this.grpFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.grpFolders.Controls.Add(this.btnIndexFilePath);
			this.grpFolders.Controls.Add(this.txtIndexFilePath);
			this.grpFolders.Controls.Add(this.lblIndexFilePath);
			this.grpFolders.Controls.Add(this.btnImageFilePath);
			this.grpFolders.Controls.Add(this.txtImageFilePath);
			this.grpFolders.Controls.Add(this.lblImageFilePath);
			this.grpFolders.Location = new System.Drawing.Point(12, 1);
			this.grpFolders.Name = "grpFolders";
			this.grpFolders.Size = new System.Drawing.Size(560, 78);
			this.grpFolders.TabIndex = 0;
			this.grpFolders.Text = "Folders";
			// 
			// btnIndexFilePath
			// 
			this.btnIndexFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnIndexFilePath.Location = new System.Drawing.Point(473, 48);
			this.btnIndexFilePath.Name = "btnIndexFilePath";
			this.btnIndexFilePath.Size = new System.Drawing.Size(75, 23);
			this.btnIndexFilePath.TabIndex = 5;
			this.btnIndexFilePath.Text = "Bro&wse...";
			this.btnIndexFilePath.Click += new System.EventHandler(this.btnIndexFilePath_Click);
			// 
			// txtIndexFilePath
			// 
			this.txtIndexFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.txtIndexFilePath.Location = new System.Drawing.Point(131, 49);
			this.txtIndexFilePath.Name = "txtIndexFilePath";
			this.txtIndexFilePath.Size = new System.Drawing.Size(328, 20);
			this.txtIndexFilePath.TabIndex = 4;
			// 
			// lblIndexFilePath
			// 
			this.lblIndexFilePath.Location = new System.Drawing.Point(9, 52);
			this.lblIndexFilePath.Name = "lblIndexFilePath";
			this.lblIndexFilePath.Size = new System.Drawing.Size(54, 13);
			this.lblIndexFilePath.TabIndex = 3;
			this.lblIndexFilePath.Text = "Inde&x files:";
			// 
			// btnImageFilePath
			// 
			this.btnImageFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnImageFilePath.Location = new System.Drawing.Point(473, 22);
			this.btnImageFilePath.Name = "btnImageFilePath";
			this.btnImageFilePath.Size = new System.Drawing.Size(75, 23);
			this.btnImageFilePath.TabIndex = 2;
			this.btnImageFilePath.Text = "&Browse...";
			this.btnImageFilePath.Click += new System.EventHandler(this.btnImageFilePath_Click);
			// 
			// txtImageFilePath
			// 
			this.txtImageFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.txtImageFilePath.Location = new System.Drawing.Point(131, 23);
			this.txtImageFilePath.Name = "txtImageFilePath";
			this.txtImageFilePath.Size = new System.Drawing.Size(328, 20);
			this.txtImageFilePath.TabIndex = 1;
			// 
			// lblImageFilePath
			// 
			this.lblImageFilePath.Location = new System.Drawing.Point(9, 26);
			this.lblImageFilePath.Name = "lblImageFilePath";
			this.lblImageFilePath.Size = new System.Drawing.Size(56, 13);
			this.lblImageFilePath.TabIndex = 0;
			this.lblImageFilePath.Text = "Image f&iles:";
			// 
			// grpExport
			// 
			this.grpExport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.grpExport.Controls.Add(this.btnMappingDelete);
			this.grpExport.Controls.Add(this.btnMappingModify);
			this.grpExport.Controls.Add(this.btnMappingAdd);
			this.grpExport.Controls.Add(this.lstFileType);
			this.grpExport.Controls.Add(this.btnFileType);
			this.grpExport.Controls.Add(this.lstMapping);
			this.grpExport.Controls.Add(this.lblIndexFields);
			this.grpExport.Controls.Add(this.lstCodePage);
			this.grpExport.Controls.Add(this.txtApplication);
			this.grpExport.Controls.Add(this.txtApplicationGroup);
			this.grpExport.Controls.Add(this.txtServerImportPath);
			this.grpExport.Controls.Add(this.txtFileExtension);
			this.grpExport.Controls.Add(this.lblCodePage);
			this.grpExport.Controls.Add(this.lblApplication);
			this.grpExport.Controls.Add(this.lblApplicationGroup);
			this.grpExport.Controls.Add(this.lblServerImportPath);
			this.grpExport.Controls.Add(this.lblFileExtension);
			this.grpExport.Controls.Add(this.lblARD);
			this.grpExport.Controls.Add(this.lblFileType);
			this.grpExport.Controls.Add(this.radARD);
			this.grpExport.Location = new System.Drawing.Point(12, 81);
			this.grpExport.Name = "grpExport";
			this.grpExport.Size = new System.Drawing.Size(560, 362);
			this.grpExport.TabIndex = 1;
			this.grpExport.Text = "New Batches";
			// 
			// btnMappingDelete
			// 
			this.btnMappingDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMappingDelete.Enabled = false;
			this.btnMappingDelete.Location = new System.Drawing.Point(473, 285);
			this.btnMappingDelete.Name = "btnMappingDelete";
			this.btnMappingDelete.Size = new System.Drawing.Size(74, 23);
			this.btnMappingDelete.TabIndex = 19;
			this.btnMappingDelete.Text = "&Delete...";
			this.btnMappingDelete.Click += new System.EventHandler(this.btnMappingDelete_Click);
			// 
			// btnMappingModify
			// 
			this.btnMappingModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMappingModify.Enabled = false;
			this.btnMappingModify.Location = new System.Drawing.Point(473, 256);
			this.btnMappingModify.Name = "btnMappingModify";
			this.btnMappingModify.Size = new System.Drawing.Size(74, 23);
			this.btnMappingModify.TabIndex = 18;
			this.btnMappingModify.Text = "&Modify...";
			this.btnMappingModify.Click += new System.EventHandler(this.btnMappingModify_Click);
			// 
			// btnMappingAdd
			// 
			this.btnMappingAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMappingAdd.Location = new System.Drawing.Point(473, 228);
			this.btnMappingAdd.Name = "btnMappingAdd";
			this.btnMappingAdd.Size = new System.Drawing.Size(74, 23);
			this.btnMappingAdd.TabIndex = 17;
			this.btnMappingAdd.Text = "&Add...";
			this.btnMappingAdd.Click += new System.EventHandler(this.btnMappingAdd_Click);
			// 
			// lstFileType
			// 
			this.lstFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.lstFileType.Location = new System.Drawing.Point(131, 23);
			this.lstFileType.Name = "lstFileType";
			this.lstFileType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.lstFileType.Properties.DropDownRows = 15;
			this.lstFileType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.lstFileType.Size = new System.Drawing.Size(328, 20);
			this.lstFileType.TabIndex = 1;
			this.lstFileType.SelectedIndexChanged += new System.EventHandler(this.lstFileType_SelectedIndexChanged);
			// 
			// btnFileType
			// 
			this.btnFileType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFileType.Enabled = false;
			this.btnFileType.Location = new System.Drawing.Point(473, 21);
			this.btnFileType.Name = "btnFileType";
			this.btnFileType.Size = new System.Drawing.Size(74, 23);
			this.btnFileType.TabIndex = 2;
			this.btnFileType.Text = "Set&up...";
			this.btnFileType.Click += new System.EventHandler(this.btnFileType_Click);
			// 
			// lstMapping
			// 
			this.lstMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.lstMapping.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colOnDemand,
            this.colExpress});
			this.lstMapping.Location = new System.Drawing.Point(131, 228);
			this.lstMapping.Name = "lstMapping";
			this.lstMapping.BeginUnboundLoad();
			this.lstMapping.AppendNode(new object[] {
            null,
            null}, -1);
			this.lstMapping.AppendNode(new object[] {
            null,
            null}, 0);
			this.lstMapping.EndUnboundLoad();
			this.lstMapping.OptionsFind.AllowIncrementalSearch = true;
			this.lstMapping.OptionsMenu.EnableColumnMenu = false;
			this.lstMapping.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
			this.lstMapping.OptionsView.ShowIndicator = false;
			this.lstMapping.OptionsView.ShowRoot = false;
			this.lstMapping.Size = new System.Drawing.Size(328, 128);
			this.lstMapping.TabIndex = 16;
			this.lstMapping.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.lstMapping_FocusedNodeChanged);
			this.lstMapping.DoubleClick += new System.EventHandler(this.lstMapping_DoubleClick);
			// 
			// colOnDemand
			// 
			this.colOnDemand.Caption = "On Demand";
			this.colOnDemand.FieldName = "colKofaxCapture";
			this.colOnDemand.MinWidth = 38;
			this.colOnDemand.Name = "colOnDemand";
			this.colOnDemand.OptionsColumn.AllowEdit = false;
			this.colOnDemand.OptionsColumn.AllowMove = false;
			this.colOnDemand.OptionsColumn.ReadOnly = true;
			this.colOnDemand.Visible = true;
			this.colOnDemand.VisibleIndex = 0;
			this.colOnDemand.Width = 212;
			// 
			// colExpress
			// 
			this.colExpress.Caption = "Kofax Express";
			this.colExpress.FieldName = "Kofax Express";
			this.colExpress.Name = "colExpress";
			this.colExpress.OptionsColumn.AllowEdit = false;
			this.colExpress.OptionsColumn.AllowMove = false;
			this.colExpress.OptionsColumn.ReadOnly = true;
			this.colExpress.Visible = true;
			this.colExpress.VisibleIndex = 1;
			this.colExpress.Width = 208;
			// 
			// lblIndexFields
			// 
			this.lblIndexFields.Location = new System.Drawing.Point(9, 231);
			this.lblIndexFields.Name = "lblIndexFields";
			this.lblIndexFields.Size = new System.Drawing.Size(62, 13);
			this.lblIndexFields.TabIndex = 15;
			this.lblIndexFields.Text = "&Index Fields:";
			// 
			// lstCodePage
			// 
			this.lstCodePage.Location = new System.Drawing.Point(131, 202);
			this.lstCodePage.Name = "lstCodePage";
			this.lstCodePage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.lstCodePage.Properties.DropDownRows = 15;
			this.lstCodePage.Size = new System.Drawing.Size(74, 20);
			this.lstCodePage.TabIndex = 14;
			// 
			// txtApplication
			// 
			this.txtApplication.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.txtApplication.Location = new System.Drawing.Point(131, 176);
			this.txtApplication.Name = "txtApplication";
			this.txtApplication.Size = new System.Drawing.Size(328, 20);
			this.txtApplication.TabIndex = 12;
			// 
			// txtApplicationGroup
			// 
			this.txtApplicationGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.txtApplicationGroup.Location = new System.Drawing.Point(131, 150);
			this.txtApplicationGroup.Name = "txtApplicationGroup";
			this.txtApplicationGroup.Size = new System.Drawing.Size(328, 20);
			this.txtApplicationGroup.TabIndex = 10;
			// 
			// txtServerImportPath
			// 
			this.txtServerImportPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.txtServerImportPath.Location = new System.Drawing.Point(131, 124);
			this.txtServerImportPath.Name = "txtServerImportPath";
			this.txtServerImportPath.Size = new System.Drawing.Size(328, 20);
			this.txtServerImportPath.TabIndex = 8;
			// 
			// txtFileExtension
			// 
			this.txtFileExtension.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFileExtension.Location = new System.Drawing.Point(131, 98);
			this.txtFileExtension.Name = "txtFileExtension";
			this.txtFileExtension.Size = new System.Drawing.Size(328, 20);
			this.txtFileExtension.TabIndex = 6;
			// 
			// lblCodePage
			// 
			this.lblCodePage.Location = new System.Drawing.Point(9, 205);
			this.lblCodePage.Name = "lblCodePage";
			this.lblCodePage.Size = new System.Drawing.Size(56, 13);
			this.lblCodePage.TabIndex = 13;
			this.lblCodePage.Text = "&Code page:";
			// 
			// lblApplication
			// 
			this.lblApplication.Location = new System.Drawing.Point(9, 179);
			this.lblApplication.Name = "lblApplication";
			this.lblApplication.Size = new System.Drawing.Size(56, 13);
			this.lblApplication.TabIndex = 11;
			this.lblApplication.Text = "Applicati&on:";
			// 
			// lblApplicationGroup
			// 
			this.lblApplicationGroup.Location = new System.Drawing.Point(9, 153);
			this.lblApplicationGroup.Name = "lblApplicationGroup";
			this.lblApplicationGroup.Size = new System.Drawing.Size(87, 13);
			this.lblApplicationGroup.TabIndex = 9;
			this.lblApplicationGroup.Text = "Application &group:";
			// 
			// lblServerImportPath
			// 
			this.lblServerImportPath.Location = new System.Drawing.Point(9, 127);
			this.lblServerImportPath.Name = "lblServerImportPath";
			this.lblServerImportPath.Size = new System.Drawing.Size(94, 13);
			this.lblServerImportPath.TabIndex = 7;
			this.lblServerImportPath.Text = "&Server import path:";
			// 
			// lblFileExtension
			// 
			this.lblFileExtension.Location = new System.Drawing.Point(9, 101);
			this.lblFileExtension.Name = "lblFileExtension";
			this.lblFileExtension.Size = new System.Drawing.Size(101, 13);
			this.lblFileExtension.TabIndex = 5;
			this.lblFileExtension.Text = "Image file &extension:";
			// 
			// lblARD
			// 
			this.lblARD.Location = new System.Drawing.Point(9, 52);
			this.lblARD.Name = "lblARD";
			this.lblARD.Size = new System.Drawing.Size(71, 13);
			this.lblARD.TabIndex = 3;
			this.lblARD.Text = "Parameter file:";
			// 
			// lblFileType
			// 
			this.lblFileType.Location = new System.Drawing.Point(9, 26);
			this.lblFileType.Name = "lblFileType";
			this.lblFileType.Size = new System.Drawing.Size(76, 13);
			this.lblFileType.TabIndex = 0;
			this.lblFileType.Text = "Image file &type:";
			// 
			// radARD
			// 
			this.radARD.Location = new System.Drawing.Point(127, 43);
			this.radARD.Name = "radARD";
			this.radARD.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.radARD.Properties.Appearance.Options.UseBackColor = true;
			this.radARD.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.radARD.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Per batch"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Per document")});
			this.radARD.Size = new System.Drawing.Size(107, 57);
			this.radARD.TabIndex = 4;
			// 
			// grpImportedBatches
			// 
			this.grpImportedBatches.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.grpImportedBatches.Controls.Add(this.chkDeleteImported);
			this.grpImportedBatches.Location = new System.Drawing.Point(12, 445);
			this.grpImportedBatches.Name = "grpImportedBatches";
			this.grpImportedBatches.Size = new System.Drawing.Size(560, 51);
			this.grpImportedBatches.TabIndex = 2;
			this.grpImportedBatches.Text = "Previous Batches";
			// 
			// chkDeleteImported
			// 
			this.chkDeleteImported.Location = new System.Drawing.Point(138, 24);
			this.chkDeleteImported.Name = "chkDeleteImported";
			this.chkDeleteImported.Properties.Caption = "Delete after successful import in IBM Co&ntent Manager OnDemand";
			this.chkDeleteImported.Size = new System.Drawing.Size(376, 19);
			this.chkDeleteImported.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(406, 511);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnActivate
			// 
			this.btnActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnActivate.Enabled = false;
			this.btnActivate.Location = new System.Drawing.Point(195, 511);
			this.btnActivate.Name = "btnActivate";
			this.btnActivate.Size = new System.Drawing.Size(107, 23);
			this.btnActivate.TabIndex = 3;
			this.btnActivate.Text = "Acti&vate...";
			this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(495, 511);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnHelp.Location = new System.Drawing.Point(316, 511);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 4;
			this.btnHelp.Text = "Help";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// SetupDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(584, 546);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnActivate);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grpImportedBatches);
			this.Controls.Add(this.grpExport);
			this.Controls.Add(this.grpFolders);
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetupDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "IBM CMOD - {0} - Setup{1}";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.SetupDialog_HelpButtonClicked);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetupDialog_FormClosing);
			this.Load += new System.EventHandler(this.SetupDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.grpFolders)).EndInit();
			this.grpFolders.ResumeLayout(false);
			this.grpFolders.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtIndexFilePath.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtImageFilePath.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpExport)).EndInit();
			this.grpExport.ResumeLayout(false);
			this.grpExport.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.lstFileType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lstMapping)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lstCodePage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtApplication.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtApplicationGroup.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtServerImportPath.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFileExtension.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radARD.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpImportedBatches)).EndInit();
			this.grpImportedBatches.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkDeleteImported.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		private GroupControl grpFolders;
		private SimpleButton btnImageFilePath;
		private TextEdit txtImageFilePath;
		private LabelControl lblImageFilePath;
		private SimpleButton btnIndexFilePath;
		private TextEdit txtIndexFilePath;
		private LabelControl lblIndexFilePath;
		private GroupControl grpExport;
		private LabelControl lblCodePage;
		private LabelControl lblApplication;
		private LabelControl lblApplicationGroup;
		private LabelControl lblServerImportPath;
		private LabelControl lblFileExtension;
		private LabelControl lblARD;
		private LabelControl lblFileType;
		private RadioGroup radARD;
		/// <summary>
		/// Column order matters: colOnDemand is index 0 and colExpress index 1 in the rows
		/// exchanged by IndexFieldMapping.
		/// </summary>
		private TreeList lstMapping;
		private TreeListColumn colOnDemand;
		private TreeListColumn colExpress;
		private LabelControl lblIndexFields;
		private ComboBoxEdit lstCodePage;
		private TextEdit txtApplication;
		private TextEdit txtApplicationGroup;
		private TextEdit txtServerImportPath;
		private TextEdit txtFileExtension;
		private GroupControl grpImportedBatches;
		private CheckEdit chkDeleteImported;
		private SimpleButton btnOK;
		private SimpleButton btnActivate;
		private SimpleButton btnCancel;
		private System.Windows.Forms.Timer timerInit;
		private ComboBoxEdit lstFileType;
		private SimpleButton btnFileType;
		private SimpleButton btnHelp;
		private SimpleButton btnMappingAdd;
		private SimpleButton btnMappingDelete;
		private SimpleButton btnMappingModify;
		#endregion
		#endregion
	}
}
