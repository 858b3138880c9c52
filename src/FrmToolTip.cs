/*
 * A topmost form that paints its own text and border. Setting Message invalidates the form, so the
 * next paint shows the new text; the window does not resize itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// The graphical view's pop-up tip over an event: a small borderless window showing Message,
	/// line by line. GraphicalViewTab sizes and places it.
	/// </summary>
	public class FrmToolTip : System.Windows.Forms.Form
	{
		private string _message = "";

		public FrmToolTip()
		{
			InitializeComponent();
		}

		public string Message
		{
			get { return _message; }
			set { _message = value; Invalidate(); }
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FrmToolTip
			// 
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(188, 12);
			this.ControlBox = false;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
			this.ForeColor = System.Drawing.SystemColors.InfoText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FrmToolTip";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Removing "\r" lets CRLF and LF text split the same way: "A\r\nB" gives "A" and "B".
			string[] lines = _message.Replace("\r", "").Split('\n');
			for (int i = 0; i < lines.Length; i++)
				e.Graphics.DrawString(lines[i], Font, SystemBrushes.InfoText, 2, i * 12);
			// The -1 keeps the right and bottom edges inside the client area.
			e.Graphics.DrawRectangle(SystemPens.InfoText, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
		}
	}
}
