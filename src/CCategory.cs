/*
 * Keeps a named category that owns a list of CTIEvent objects. It can find an event by name or by
 * reference, make a deep copy, and estimate its stored size in bytes by adding each event's own
 * size to the category's fixed overhead.
 */
using System;
using System.Collections;

namespace TImeSpan
{
	public class CCategory  
	{
		public CCategory()
		{
		} // CCategory

		public string m_categoryName = "";
		public ArrayList m_eventList = new ArrayList();


		/// <summary>
		/// Returns the first event whose name matches exactly (case-sensitive). Returns null on an
		/// empty list or when nothing matches.
		/// </summary>
		public CTIEvent GetEvent(string name)
		{
			foreach (CTIEvent curEvent in m_eventList)
			{
				if (curEvent.m_eventName.Equals(name))
					return curEvent;
			} // foreach 
			return null;
		} // CCategory.GetEvent

		/// <summary>
		/// Matches by object reference, not by name, so an event taken from a Copy of this category
		/// gives -1.
		/// </summary>
		public int GetEventIDX(CTIEvent compareEvent)
		{
			for (int eventIDX = 0; eventIDX < m_eventList.Count; ++eventIDX)
			{
				CTIEvent checkEvent = (CTIEvent) m_eventList[eventIDX];
				if (checkEvent == compareEvent)
					return eventIDX;
			} // foreach
			return -1;
		} // CCategory.GetEventIDX

		/// <summary>
		/// Each event is cloned through CTIEvent.Copy, so changing the copy's events leaves the
		/// original untouched.
		/// </summary>
		public CCategory Copy()
		{
			CCategory endCat = new CCategory();
			endCat.m_categoryName = this.m_categoryName;
			for (int i=0; i < this.m_eventList.Count; ++i)
			{
				CTIEvent curEvent = (CTIEvent) this.m_eventList[i];
				CTIEvent copyEvent = curEvent.Copy();
				endCat.m_eventList.Add(copyEvent );
			} // for
			return endCat;
		} // CCategory::Copy
		
		/// <summary>
		/// Counts characters, then adds 2 + 1 for the category and 2 per event. Example: name "War"
		/// with two events of size 13 each gives 3+2+1+4+26 = 36.
		/// </summary>
		public uint GetSize()
		{
			uint size = (uint)this.m_categoryName.Length;
			size += 2 ; // stringLength
			size += 1 ; // expanded ?
			size += (uint)(this.m_eventList.Count * 2);

			for (int i = 0; i < this.m_eventList.Count; ++i)
			{
				CTIEvent curEvent = (CTIEvent) this.m_eventList[i];
				size += curEvent.GetSize();
			}
			return size;
		} // CCategory::GetSize
	} // CCategory (class)
} // namespace TImeSpan
