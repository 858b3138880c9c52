/*
 * Shows a fixed program name and a version line that the constructor fills from the running
 * assembly's version. The OK button is both the accept and the cancel button, so Enter and Escape
 * both close it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// Help > About: the program's name and the assembly's version.
	/// </summary>
	public class _frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label _productName;
		private System.Windows.Forms.Label _version;
		private System.Windows.Forms.Button _okButton;

		public _frmAbout()
		{
			InitializeComponent();
			_version.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		private void InitializeComponent()
		{
			this._productName = new System.Windows.Forms.Label();
			this._version = new System.Windows.Forms.Label();
			this._okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _productName
			// 
			this._productName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this._productName.Location = new System.Drawing.Point(12, 12);
			this._productName.Name = "_productName";
			this._productName.Size = new System.Drawing.Size(260, 24);
			this._productName.Text = "TImeSpan Creator";
			// 
			// _version
			// 
			this._version.Location = new System.Drawing.Point(12, 42);
			this._version.Name = "_version";
			this._version.Size = new System.Drawing.Size(260, 16);
			// 
			// _okButton
			// 
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Location = new System.Drawing.Point(197, 70);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 0;
			this._okButton.Text = "OK";
			// 
			// _frmAbout
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._okButton;
			this.ClientSize = new System.Drawing.Size(284, 104);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this._productName, this._version, this._okButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "_frmAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About TImeSpan Creator";
			this.ResumeLayout(false);
		}
	}
}
