using System;
using System.Windows.Forms;

namespace TImeSpan
{
	/// <summary>
	/// The splash screen's type; FrmMain keeps a field of it and never shows one.
	/// </summary>
	public class _frmSplashScreenDlg : System.Windows.Forms.Form
	{
	}
}
