using System;

namespace TImeSpan
{
	/// <summary>
	/// Asks for a timeline's name. _TimeLineName is preset by the caller and read back on OK.
	/// </summary>
	public class NewTimelineDlg : NameDlg
	{
		public NewTimelineDlg() : base("Timeline Name", "&Timeline name:")
		{
		}

		public string _TimeLineName
		{
			get { return NameText; }
			set { NameText = value; }
		}
	}
}
