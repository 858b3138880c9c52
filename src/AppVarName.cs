using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// Asks for the calculator variable name of a topic sent to the class, at most eight
	/// characters. OK copies the text to strFileName.
	/// </summary>
	public class AppVarName : NameDlg
	{
		public string strFileName;

		public AppVarName() : base("Send to Class", "&AppVar name on the device:")
		{
			_name.MaxLength = 8;
		}

		public System.Windows.Forms.TextBox _txtAppVarName
		{
			get { return _name; }
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				strFileName = _name.Text;
			base.OnClosing(e);
		}
	}
}
