using System;
using System.Windows.Forms;

namespace TImeSpan
{
	public partial class FrmMain
	{
		public void OpenFile_Dlg()
		{
			throw new NotImplementedException("issue 4: File > Open");
		}
	}
}
