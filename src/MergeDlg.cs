using System;
using System.Windows.Forms;

namespace TImeSpan
{
	public class MergeDlg : System.Windows.Forms.Form
	{
		public ChildWindow _parentForm;

		public MergeDlg(Topic topic)
		{
			throw new NotImplementedException("issue 4: Merge");
		}
	}
}
