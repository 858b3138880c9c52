/*
 * The message is built once, when the form loads. Values set after that are not shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// Shows the topic's size on the calculator. The caller sets _FileSize (bytes) and _bTooBig
	/// before ShowDialog.
	/// </summary>
	public class FileSizeDlg : System.Windows.Forms.Form
	{
		public UInt32 _FileSize;
		public bool _bTooBig;
		private System.Windows.Forms.Label _message;
		private System.Windows.Forms.Button _okButton;

		public FileSizeDlg()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this._message = new System.Windows.Forms.Label();
			this._okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _message
			// 
			this._message.Location = new System.Drawing.Point(12, 12);
			this._message.Name = "_message";
			this._message.Size = new System.Drawing.Size(300, 56);
			// 
			// _okButton
			// 
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Location = new System.Drawing.Point(125, 76);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 0;
			this._okButton.Text = "OK";
			// 
			// FileSizeDlg
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._okButton;
			this.ClientSize = new System.Drawing.Size(324, 110);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this._message, this._okButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileSizeDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Device File Size";
			this.Load += new System.EventHandler(this.FileSizeDlg_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A kb here is 1000 bytes, as in the 64 kb limit of MAX_FILESIZE_83PLUS (64000).
		/// </summary>
		private void FileSizeDlg_Load(object sender, System.EventArgs e)
		{
			// Dividing by 1000.0 gives a fraction, and "0.#" keeps one decimal at most. For
			// example, 12345 gives "12.3" and 64000 gives "64".
			string kb = (_FileSize / 1000.0).ToString("0.#");
			// The kb text fills the {0} slot of whichever resource string is chosen.
			_message.Text = String.Format(_bTooBig ? Resource.IDS_FILESIZE_TOOBIG : Resource.IDS_FILESIZE_MSG, kb);
		}
	}
}
