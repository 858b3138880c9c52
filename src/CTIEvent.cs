/*
 * Holds one timeline event: a name, a description, two flags and a date. Copy also clones the
 * date, and GetSize gives the per-event figure that CCategory.GetSize adds up.
 */
namespace TImeSpan
{
	public class CTIEvent  
	{
		public CTIEvent()
		{
			this.m_bApprox = false;
			this.m_bPlural = false;
			this.m_eventDate = new CTimeLineDate();
		} // CTIEvent()

		public string m_eventName = "";
		public bool m_bApprox;
		public bool m_bPlural;
		public CTimeLineDate m_eventDate;
		public string m_eventDescription = "";


		public CTIEvent Copy()
		{
			CTIEvent endEvent = new CTIEvent();
			endEvent.m_bApprox = this.m_bApprox;
			endEvent.m_bPlural = this.m_bPlural;
			endEvent.m_eventName = this.m_eventName;
			endEvent.m_eventDescription = this.m_eventDescription;
			endEvent.m_eventDate = this.m_eventDate.Copy();
			return endEvent;
		} // CTIEvent::Copy () const

		/// <summary>
		/// Adds fixed 2 and 7 to the two string lengths in characters. Example: name "Fall" with an
		/// empty description gives 2+4+7+0 = 13.
		/// </summary>
		public uint GetSize()
		{
			uint size = 2 ; // stringLength
			size += (uint)this.m_eventName.Length ;

			size += 7 ; // eventDate

			size += (uint)this.m_eventDescription.Length ;
		
			return size;
		} // CTIEvent::GetSize()
	} // CTIEvent (class)
} // namespace TImeSpan
