using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// Asks for the calculator variable name of a topic sent to the class. OK copies the text to
	/// strFileName.
	/// </summary>
	public class AppVarName : System.Windows.Forms.Form
	{
		public string strFileName;
		public System.Windows.Forms.TextBox _txtAppVarName;
		private System.Windows.Forms.Label _label;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _cancelButton;

		public AppVarName()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this._label = new System.Windows.Forms.Label();
			this._txtAppVarName = new System.Windows.Forms.TextBox();
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _label
			// 
			this._label.Location = new System.Drawing.Point(12, 12);
			this._label.Size = new System.Drawing.Size(260, 16);
			this._label.Text = "&AppVar name on the device:";
			// 
			// _txtAppVarName
			// 
			this._txtAppVarName.Location = new System.Drawing.Point(12, 32);
			this._txtAppVarName.MaxLength = 8;
			this._txtAppVarName.Name = "_txtAppVarName";
			this._txtAppVarName.Size = new System.Drawing.Size(260, 20);
			this._txtAppVarName.TabIndex = 0;
			// 
			// _okButton
			// 
			this._okButton.Location = new System.Drawing.Point(116, 64);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 1;
			this._okButton.Text = "OK";
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(197, 64);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.TabIndex = 2;
			this._cancelButton.Text = "Cancel";
			// 
			// AppVarName
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(284, 98);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._label, this._txtAppVarName, this._okButton, this._cancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AppVarName";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Send to Class";
			this.ResumeLayout(false);
		}

		private void _okButton_Click(object sender, System.EventArgs e)
		{
			strFileName = _txtAppVarName.Text;
			DialogResult = DialogResult.OK;
		}
	}
}
