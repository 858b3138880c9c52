using System;
using System.Windows.Forms;

namespace TImeSpan
{
	public class ExportDlg : System.Windows.Forms.Form
	{
		public ChildWindow _parentForm;

		public ExportDlg(Topic topic)
		{
			throw new NotImplementedException("issue 4: Export");
		}
	}
}
