/*
 * Base for single-box prompts: subclasses pass the title and label to the protected constructor
 * and reach the text through NameText or _name. OK and Cancel close the form with their
 * DialogResult, and Enter and Esc press them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// A name box with OK and Cancel: the layout of NewTimelineDlg, NewEventNameDlg and AppVarName.
	/// </summary>
	public class NameDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label _label;
		/// <summary>
		/// Protected so subclasses can change the box itself, for example its MaxLength.
		/// </summary>
		protected System.Windows.Forms.TextBox _name;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _cancelButton;

		protected NameDlg(string title, string label)
		{
			InitializeComponent();
			Text = title;
			_label.Text = label;
		}

		protected string NameText
		{
			get { return _name.Text; }
			set { _name.Text = value; }
		}

		private void InitializeComponent()
		{
			this._label = new System.Windows.Forms.Label();
			this._name = new System.Windows.Forms.TextBox();
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _label
			// 
			this._label.Location = new System.Drawing.Point(12, 12);
			this._label.Size = new System.Drawing.Size(260, 16);
			// 
			// _name
			// 
			this._name.Location = new System.Drawing.Point(12, 32);
			this._name.Name = "_name";
			this._name.Size = new System.Drawing.Size(260, 20);
			this._name.TabIndex = 0;
			// 
			// _okButton
			// 
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Location = new System.Drawing.Point(116, 64);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 1;
			this._okButton.Text = "OK";
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(197, 64);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.TabIndex = 2;
			this._cancelButton.Text = "Cancel";
			// 
			// NameDlg
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(284, 98);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._label, this._name, this._okButton, this._cancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NameDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
