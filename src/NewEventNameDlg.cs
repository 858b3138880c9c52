using System;

namespace TImeSpan
{
	/// <summary>
	/// Asks for an event's name. _EventName is preset by the caller and read back on OK.
	/// </summary>
	public class NewEventNameDlg : NameDlg
	{
		public NewEventNameDlg() : base("Event Name", "&Event name:")
		{
		}

		public string _EventName
		{
			get { return NameText; }
			set { NameText = value; }
		}
	}
}
