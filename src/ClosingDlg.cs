/*
 * Each button carries a fixed DialogResult, so clicking it closes the modal form with that result;
 * the caller reads its choice from there. Enter answers Yes and Esc answers Cancel, through
 * AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// Asked for each modified topic while all are closing: Yes saves, No closes without saving,
	/// "No to All" (Ignore) closes this and every later topic without asking, Cancel stops.
	/// </summary>
	public class ClosingDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label _message;
		private System.Windows.Forms.Button _yesButton;
		private System.Windows.Forms.Button _noButton;
		private System.Windows.Forms.Button _noToAllButton;
		private System.Windows.Forms.Button _cancelButton;

		public ClosingDlg(string fileName)
		{
			InitializeComponent();
			// The name is put into the question exactly as the caller passes it.
			_message.Text = String.Format("Save changes to {0}?", fileName);
		}

		private void InitializeComponent()
		{
			this._message = new System.Windows.Forms.Label();
			this._yesButton = new System.Windows.Forms.Button();
			this._noButton = new System.Windows.Forms.Button();
			this._noToAllButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _message
			// 
			this._message.Location = new System.Drawing.Point(12, 12);
			this._message.Size = new System.Drawing.Size(324, 40);
			// 
			// _yesButton
			// 
			this._yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this._yesButton.Location = new System.Drawing.Point(12, 60);
			this._yesButton.Name = "_yesButton";
			this._yesButton.TabIndex = 0;
			this._yesButton.Text = "&Yes";
			// 
			// _noButton
			// 
			this._noButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this._noButton.Location = new System.Drawing.Point(93, 60);
			this._noButton.Name = "_noButton";
			this._noButton.TabIndex = 1;
			this._noButton.Text = "&No";
			// 
			// _noToAllButton
			// 
			this._noToAllButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this._noToAllButton.Location = new System.Drawing.Point(174, 60);
			this._noToAllButton.Name = "_noToAllButton";
			this._noToAllButton.TabIndex = 2;
			this._noToAllButton.Text = "No to &All";
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(255, 60);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.TabIndex = 3;
			this._cancelButton.Text = "Cancel";
			// 
			// ClosingDlg
			// 
			this.AcceptButton = this._yesButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(342, 94);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._message, this._yesButton, this._noButton,
																		  this._noToAllButton, this._cancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ClosingDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TImeSpan";
			this.ResumeLayout(false);
		}
	}
}
