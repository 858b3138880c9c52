/*
 * Asks at start-up whether to make a new topic or open one of the listed paths. The caller reads
 * the public radio buttons and list after ShowDialog; clicking a path switches to Open, and
 * double-clicking also closes with OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// Shown at start-up: a new topic, or one of the files given ("More Files..." first, then the
	/// recent files).
	/// </summary>
	public class StartingDlg : System.Windows.Forms.Form
	{
		public System.Windows.Forms.RadioButton _radioNewTopic;
		public System.Windows.Forms.RadioButton _radioOpenTopic;
		public System.Windows.Forms.ListBox _listBoxFiles;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _cancelButton;

		public StartingDlg(ArrayList files)
		{
			InitializeComponent();
			foreach (string file in files)
				_listBoxFiles.Items.Add(file);
			// The list must not be empty, because index 0 is then out of range and this setter
			// throws.
			_listBoxFiles.SelectedIndex = 0;
		}

		private void InitializeComponent()
		{
			this._radioNewTopic = new System.Windows.Forms.RadioButton();
			this._radioOpenTopic = new System.Windows.Forms.RadioButton();
			this._listBoxFiles = new System.Windows.Forms.ListBox();
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _radioNewTopic
			// 
			this._radioNewTopic.Checked = true;
			this._radioNewTopic.Location = new System.Drawing.Point(12, 10);
			this._radioNewTopic.Name = "_radioNewTopic";
			this._radioNewTopic.Size = new System.Drawing.Size(300, 20);
			this._radioNewTopic.TabIndex = 0;
			this._radioNewTopic.Text = "Create a &new topic";
			// 
			// _radioOpenTopic
			// 
			this._radioOpenTopic.Location = new System.Drawing.Point(12, 34);
			this._radioOpenTopic.Name = "_radioOpenTopic";
			this._radioOpenTopic.Size = new System.Drawing.Size(300, 20);
			this._radioOpenTopic.TabIndex = 1;
			this._radioOpenTopic.Text = "&Open an existing topic";
			// 
			// _listBoxFiles
			// 
			this._listBoxFiles.HorizontalScrollbar = true;
			this._listBoxFiles.Location = new System.Drawing.Point(30, 58);
			this._listBoxFiles.Name = "_listBoxFiles";
			this._listBoxFiles.Size = new System.Drawing.Size(300, 108);
			this._listBoxFiles.TabIndex = 2;
			this._listBoxFiles.Click += new System.EventHandler(this._listBoxFiles_Click);
			this._listBoxFiles.DoubleClick += new System.EventHandler(this._listBoxFiles_DoubleClick);
			// 
			// _okButton
			// 
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Location = new System.Drawing.Point(174, 176);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 3;
			this._okButton.Text = "OK";
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(255, 176);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.TabIndex = 4;
			this._cancelButton.Text = "Cancel";
			// 
			// StartingDlg
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(342, 210);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._radioNewTopic, this._radioOpenTopic,
																		  this._listBoxFiles, this._okButton, this._cancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StartingDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TImeSpan Creator";
			this.ResumeLayout(false);
		}

		private void _listBoxFiles_Click(object sender, System.EventArgs e)
		{
			_radioOpenTopic.Checked = true;
		}

		private void _listBoxFiles_DoubleClick(object sender, System.EventArgs e)
		{
			_radioOpenTopic.Checked = true;
			DialogResult = DialogResult.OK;
		}
	}
}
