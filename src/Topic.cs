/*
 * Holds a timeline's display settings and its list of categories, and turns event dates into label
 * text, sort order and pixel positions. Dates become one minute count in which every month has 31
 * days and every year 12 months (535680 minutes a year), counted from 1 January of year 1 AD. A
 * date that the enabled era flags mark as BC/BCE instead becomes minus its year times 535680, and
 * its month and time are ignored. IsLess and InsertEvent use that count to keep a category's
 * m_eventList in order, and GetTimeLineType relies on that order when it reads the first and last
 * events to choose a tick unit, step, rounded end dates, label width and tick count.
 * GetTimeLineType briefly overrides the show flags so that ConvertEventDateToString yields
 * tick-sized labels, then restores the month, day, hour and minute flags.
 */
using System;
using System.Collections;

namespace TImeSpan
{
	public class Topic 
	{
		/// <summary>
		/// Every element must be a CCategory: Copy, GetSize and GetCategory cast each element and
		/// would throw on anything else.
		/// </summary>
		public System.Collections.ArrayList m_categoryList = new ArrayList();
		public string m_titleName;
		public string m_author;
		public string m_versionMajor;
		public int month;
		public int day;
		public int year;
		/// <summary>
		/// The show flags control both the label text and the minute counts in IsLess,
		/// MinutesFromDate and GetTimeLineType, so hiding a part also drops it from ordering and
		/// spacing.
		/// </summary>
		public bool m_showYear;
		public bool m_showMonth;
		public bool m_showDay;
		public bool m_showHour;
		public bool m_showMinute;
		/// <summary>
		/// When on, a date whose ADBC is false is treated as BC: " BC" is appended and its minute
		/// count becomes negative. m_showBCECE works the same way with BCECE true meaning BCE, and
		/// BC/AD takes precedence when both are on.
		/// </summary>
		public bool m_showBCAD;
		public bool m_showBCECE;
		public bool m_showAMPM;
		public bool m_DDMMYYYYMode;
		public bool m_24HourMode;

		/// <summary>
		/// Defaults show year, month, day, hour and minute in month-first, 12-hour form with no era
		/// suffix. The strings start empty because GetSize reads their Length.
		/// </summary>
		public Topic()
		{
			m_showYear = true;
			m_showMonth = m_showDay = m_showHour = m_showMinute = true;
			m_showBCAD = m_showBCECE = m_showAMPM = false;
			m_DDMMYYYYMode = false;
			m_24HourMode = false;
			m_author = "";
			m_versionMajor = "";
			m_titleName = "";
		}
			
		/// <summary>
		/// Builds the label from the global show flags and the date's own show flags. A full
		/// example with showBCAD on: month 12, day 25, year 2023 AD, hour 13, minute 5 gives
		/// "12/25/2023 AD 1:05 PM". Returns null for a null event and an empty string when no date
		/// branch matches.
		/// </summary>
		public string ConvertEventDateToString( CTIEvent tiEvent, bool bShowApprox )
		{
			string dateString = "";

			int numOfZeros = 0;
			if (tiEvent == null) return null;
			// Years of seven or more digits are written as a short number followed later by "
			// MILL" or " BILL". numOfZeros is how many trailing zeros may be dropped: 6 for
			// millions and 9 when the billion flag is set.
			if (tiEvent.m_eventDate.floatYear > 999999) 
			{ 
				if (tiEvent.m_eventDate.billion == true) 
				{
					numOfZeros = 9; 
					dateString = string.Format("{0}", tiEvent.m_eventDate.floatYear);
				} 
				else 
				{
					numOfZeros = 6; 
					dateString = string.Format("{0}", tiEvent.m_eventDate.floatYear);
				}
				string tempDateString = "";
				int count = 0;
				bool bLeftOfZeros = false;
				int index = dateString.Length;
				// Walks the digits from right to left, dropping trailing zeros until a nonzero
				// digit is seen or numOfZeros zeros have been counted; count ends up as the number
				// dropped. Example: 2500000 keeps "25" with count 5.
				while (index > 0)
				{
					if (dateString[index-1] != '0' || bLeftOfZeros == true || count >= numOfZeros)
					{
						tempDateString = tempDateString.Insert(0, dateString.Substring(index-1, 1));
						bLeftOfZeros = true;
					}
					else
					{
						count++;
					}
					index--;
				}
				// Places the point 6 - count digits from the right, or 9 - count for billions, so
				// the digits restore the original scale. For "25" with count 5 it is inserted at
				// index 2-1-5+5 = 1, giving "2.5"; 1234567 gives "1.234567". No point is added
				// when all of the zeros were dropped.
				if (numOfZeros == 6 && count < 6)
				{
					tempDateString = tempDateString.Insert(tempDateString.Length - 1 - 5 + count, ".");
				}
				if (numOfZeros == 9 && count < 9)
				{
					tempDateString = tempDateString.Insert(tempDateString.Length - 1 - 8 + count, ".");
				}
				// For any date that is not shown as BC/BCE, the text is cut after the point, so
				// "2.5" becomes "2." and the fraction is kept only for BC/BCE dates.
				if (m_showBCAD == false || tiEvent.m_eventDate.ADBC == true)
				{
					if (m_showBCECE == false || tiEvent.m_eventDate.BCECE == false)
					{
						if (tempDateString.IndexOf(".") > 0)
						{
							tempDateString = tempDateString.Substring(0, tempDateString.IndexOf(".") + 1);
						}
					}
				}
				dateString = tempDateString;
			}
			else if (m_showYear==true && m_showDay == true && tiEvent.m_eventDate.showDay == true && tiEvent.m_eventDate.showMonth == true && m_showMonth == true)
			{
				// m_DDMMYYYYMode only swaps the order of day and month; both layouts use "/" and
				// the unpadded numbers, for example 3/7/1990.
				if (m_showDay==true && m_DDMMYYYYMode == false && tiEvent.m_eventDate.day != 0 && tiEvent.m_eventDate.month != 0)
				{
					dateString = string.Format("{0}/{1}/{2}", tiEvent.m_eventDate.month, tiEvent.m_eventDate.day, tiEvent.m_eventDate.floatYear);
				}
				else if (m_showDay==true && m_DDMMYYYYMode == true && tiEvent.m_eventDate.day != 0 && tiEvent.m_eventDate.month != 0)
				{
					dateString = string.Format("{0}/{1}/{2}", tiEvent.m_eventDate.day, tiEvent.m_eventDate.month, tiEvent.m_eventDate.floatYear);
				}
				else if (m_showMonth==true && tiEvent.m_eventDate.month != 0)
				{
					dateString = string.Format("{0}/{1}", tiEvent.m_eventDate.month, tiEvent.m_eventDate.floatYear);
				}
				else
					dateString = string.Format("{0}", tiEvent.m_eventDate.floatYear);

				// m_bPlural turns a year such as 1960 into "1960's"; only the layouts that include
				// the year add it.
				if (tiEvent.m_bPlural == true)
					dateString += "'s";

			}
			else if (m_showYear==true && m_showMonth == true && tiEvent.m_eventDate.showMonth == true)
			{
				dateString = string.Format("{0}/{1}", tiEvent.m_eventDate.month, tiEvent.m_eventDate.floatYear);

				if (tiEvent.m_bPlural == true)
					dateString += "'s";
			}
			else if (m_showMonth==true && tiEvent.m_eventDate.showMonth == true && m_showDay == true && tiEvent.m_eventDate.showDay == true)
			{
				if (m_DDMMYYYYMode == false)
					dateString = string.Format("{0}/{1}", tiEvent.m_eventDate.month, tiEvent.m_eventDate.day, tiEvent.m_eventDate.day);
				else
					dateString = string.Format("{0}/{1}", tiEvent.m_eventDate.day, tiEvent.m_eventDate.month, tiEvent.m_eventDate.month);

			}
			else if (m_showMonth == true && tiEvent.m_eventDate.showMonth == true)
			{
				dateString = string.Format("{0}", tiEvent.m_eventDate.month);
			}
			else if (m_showDay == true && tiEvent.m_eventDate.showDay == true)
			{
				dateString = string.Format("{0}", tiEvent.m_eventDate.day);
			}
			else if (m_showYear==true)
			{
				dateString = string.Format("{0}", tiEvent.m_eventDate.floatYear );

				if (tiEvent.m_bPlural == true)
					dateString += "'s";
			}

			// " MILL" is added only after the million path above. " BILL" follows the billion flag
			// alone, so it is also added to a year of six or fewer digits that carries that flag.
			if (m_showYear == true)
			{
				if (numOfZeros == 6)
				{
					dateString += " MILL";
				}
				else if (tiEvent.m_eventDate.billion == true)
				{
					dateString += " BILL";
				}
			}

			// BC/AD takes precedence over BCE/CE, and no suffix appears while m_showYear is off.
			if ( m_showBCAD == true && tiEvent.m_eventDate.ADBC == true && m_showYear == true)
			{	
				dateString += " AD";
			}
			else if (m_showBCAD == true && tiEvent.m_eventDate.ADBC == false && m_showYear == true )
			{	
				dateString += " BC";
			}
			else if (m_showBCECE == true && tiEvent.m_eventDate.BCECE == true && m_showYear == true)
			{	
				dateString += " BCE";
			}
			else if (m_showBCECE == true && tiEvent.m_eventDate.BCECE == false && m_showYear == true)
			{	
				dateString += " CE";
			}

			if (m_showHour == true && tiEvent.m_eventDate.showHour == true && m_24HourMode == true)
			{
				dateString = string.Format("{0} {1}", dateString, tiEvent.m_eventDate.hour);
			}
			else if (m_showHour == true && tiEvent.m_eventDate.showHour == true && m_24HourMode == false)
			{
				// 12-hour mapping: hours above 12 lose 12 and hour 0 becomes 12, so 13 becomes 1,
				// 12 stays 12 and 0 becomes 12. The hour is always preceded by a space.
				uint temp = (uint)((tiEvent.m_eventDate.hour > 12 ? tiEvent.m_eventDate.hour - 12 : tiEvent.m_eventDate.hour));
				dateString = string.Format("{0} {1}", dateString, (temp == 0? 12 : temp));
			}

			// Minutes below 10 get a leading zero (5 gives ":05"); the minute is appended even
			// when no hour was written.
			if (m_showMinute == true && tiEvent.m_eventDate.showMinute == true && tiEvent.m_eventDate.minute >= 10)
			{
				dateString = string.Format("{0}:{1}", dateString, tiEvent.m_eventDate.minute);
			}
			else if (m_showMinute == true && tiEvent.m_eventDate.showMinute == true)
			{	
				dateString = string.Format("{0}:0{1}", dateString, tiEvent.m_eventDate.minute);
			}

			// Hours 12 to 23 get " PM" and 0 to 11 get " AM". The suffix is added after the
			// minutes so that it ends the label.
			if (m_showHour == true && tiEvent.m_eventDate.showHour == true && m_24HourMode == false)
			{
				dateString = string.Format("{0}{1}", dateString, (tiEvent.m_eventDate.hour > 11 ? " PM" : " AM"));
			}

			// The two inserts at index 0 run in reverse order, so the result starts with "c. ".
			if (tiEvent.m_bApprox == true)
			{
				if (bShowApprox == true)
				{	
					dateString = dateString.Insert(0, " ");
					dateString = dateString.Insert(0, "c.");
				}
			}

			return dateString;

		}

		/// <summary>
		/// Copies the name strings and display flags one by one, and fills the new list with the
		/// results of CCategory.Copy instead of adding the same category objects.
		/// </summary>
		public Topic Copy()
		{
			Topic copyTopic = new Topic();
			copyTopic.m_24HourMode = this.m_24HourMode;
			copyTopic.m_author = this.m_author;
			copyTopic.m_DDMMYYYYMode = this.m_DDMMYYYYMode;
			copyTopic.m_showAMPM = this.m_showAMPM;
			copyTopic.m_showBCAD = this.m_showBCAD;
			copyTopic.m_showBCECE = this.m_showBCECE;
			copyTopic.m_showDay = this.m_showDay;
			copyTopic.m_showHour = this.m_showHour;
			copyTopic.m_showMinute = this.m_showMinute;
			copyTopic.m_showMonth = this.m_showMonth;
			copyTopic.m_showYear = this.m_showYear;
			copyTopic.m_titleName = this.m_titleName;
			copyTopic.m_versionMajor = this.m_versionMajor;

			int count = this.m_categoryList.Count;
			for (int i = 0; i < count; i++)
			{
				CCategory tempCategory = (CCategory)(this.m_categoryList[i]);
				copyTopic.m_categoryList.Add(tempCategory.Copy());
			}
			return copyTopic;
		}

		/// <summary>
		/// Returns true only if tiEvent's minute count is strictly below testEvent's, so equal
		/// dates compare false. The counts include month, day, hour and minute only when the
		/// matching show flag is on.
		/// </summary>
		public bool IsLess( CTIEvent tiEvent, CTIEvent testEvent )
		{
			long totalMins = 0;
			long testTotalMins = 0;

			// AD encoding: 1 January of year 1 at 00:00 is 0, and each later year adds 535680
			// minutes.
			totalMins = (tiEvent.m_eventDate.floatYear - 1) * 12 * 31 * 24 * 60; //y
			if (m_showBCAD == false || tiEvent.m_eventDate.ADBC == true)
			{
				if (m_showBCECE == false || tiEvent.m_eventDate.BCECE == false)
				{
					if (m_showMonth==true)
						totalMins += (tiEvent.m_eventDate.month - 1) * 31 * 24 * 60; //m
					if (m_showDay==true)
						totalMins += (tiEvent.m_eventDate.day - 1) * 24 * 60; //d
					if (m_showHour==true)
						totalMins += tiEvent.m_eventDate.hour * 60; //h
					if (m_showMinute==true)
						totalMins += tiEvent.m_eventDate.minute; //m
				}
				else
				{
					// A BC/BCE tiEvent gets minus its year times 535680. If testEvent is not
					// BC/BCE it returns true at once, because every BC date sorts before every AD
					// date. For two BC dates, 500 BC (-500·535680) sorts before 100 BC.
					totalMins = tiEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;
					totalMins = -totalMins;
					if ((m_showBCAD == false || testEvent.m_eventDate.ADBC == true) && (m_showBCECE == false || testEvent.m_eventDate.BCECE == false))
						return true; 
				}
			}
			else
			{
				totalMins = tiEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;
				totalMins = -totalMins;
				if ((m_showBCAD == false || testEvent.m_eventDate.ADBC == true) && (m_showBCECE == false || testEvent.m_eventDate.BCECE == false))
					return true; 
			}

			testTotalMins = (testEvent.m_eventDate.floatYear - 1) * 12 * 31 * 24 * 60; //y
			if (m_showBCAD == false || testEvent.m_eventDate.ADBC == true)
			{
				if (m_showBCECE == false || testEvent.m_eventDate.BCECE == false)
				{
					if (m_showMonth == true)
						testTotalMins += (testEvent.m_eventDate.month - 1) * 31 * 24 * 60; //m
					if (m_showDay == true)
						testTotalMins += (testEvent.m_eventDate.day - 1) * 24 * 60; //d
					if (m_showHour == true)
						testTotalMins += testEvent.m_eventDate.hour * 60; //h
					if (m_showMinute == true)
						testTotalMins += testEvent.m_eventDate.minute; //m
				}
				else
				{
					testTotalMins = testEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;
					testTotalMins = -testTotalMins;
				}
			}
			else
			{
				testTotalMins = testEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;
				testTotalMins = -testTotalMins;
			}

			// Ties return false, which lets InsertEvent place a new event after existing events
			// with the same date.
			if (totalMins < testTotalMins)
				return true;
			return false;
		}


		/// <summary>
		/// Two events are equal when CTimeLineDate.IsDifferent reports no difference and their
		/// descriptions are equal as strings.
		/// </summary>
		public bool IsEqual( CTIEvent tiEvent, CTIEvent testEvent )
		{
			if (tiEvent.m_eventDate.IsDifferent( testEvent.m_eventDate ) == true)
				return false;

			if (tiEvent.m_eventDescription != testEvent.m_eventDescription )
				return false;

			return true;

		}

		/// <summary>
		/// Same as IsEqual but ignores the description; InsertEvent uses it to group approximate
		/// events.
		/// </summary>
		public bool IsEqualDate( CTIEvent tiEvent, CTIEvent testEvent )
		{
			if (tiEvent.m_eventDate.IsDifferent( testEvent.m_eventDate ) == true)
				return false;
			return true;
		}

		/// <summary>
		/// Maps thisEvent linearly onto the span from tiEvent to tiEvent2, scaled to totalAcross
		/// pixels. The two ends always include month, day, hour and minute. thisEvent follows the
		/// show flags and skips a month or day of 0, so a zero counts like 1.
		/// </summary>
		public int GetPixelOffsetForEvent( CCategory category, uint totalAcross, CTIEvent thisEvent, CTIEvent tiEvent, CTIEvent tiEvent2 )
		{
			long totalMins = 0;
			long testTotalMins = 0;

			totalMins = (tiEvent.m_eventDate.floatYear - 1) * 12 * 31 * 24 * 60; //y
			if (m_showBCAD == false || tiEvent.m_eventDate.ADBC == true)
			{
				if (m_showBCECE == false || tiEvent.m_eventDate.BCECE == false)
				{
					totalMins += (tiEvent.m_eventDate.month - 1) * 31 * 24 * 60; //m
					totalMins += (tiEvent.m_eventDate.day - 1 ) * 24 * 60; //d
					totalMins += tiEvent.m_eventDate.hour * 60; //h
					totalMins += tiEvent.m_eventDate.minute; //m
				}
				else
				{
					totalMins = tiEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;
					totalMins = -totalMins;
				}
			}
			else
			{
				totalMins = tiEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;
				totalMins = -totalMins;
			}

			testTotalMins = (tiEvent2.m_eventDate.floatYear - 1) * 12 * 31 * 24 * 60; //y
			if (m_showBCAD == false || tiEvent2.m_eventDate.ADBC == true)
			{
				if (m_showBCECE == false || tiEvent2.m_eventDate.BCECE == false)
				{
					testTotalMins += (tiEvent2.m_eventDate.month - 1) * 31 * 24 * 60; //m
					testTotalMins += (tiEvent2.m_eventDate.day - 1 ) * 24 * 60; //d
					testTotalMins += tiEvent2.m_eventDate.hour * 60; //h
					testTotalMins += tiEvent2.m_eventDate.minute; //m
				}
				else
				{
					testTotalMins = tiEvent2.m_eventDate.floatYear * 12 * 31 * 24 * 60;
					testTotalMins = -testTotalMins;
				}
			}
			else
			{
				testTotalMins = tiEvent2.m_eventDate.floatYear * 12 * 31 * 24 * 60;
				testTotalMins = -testTotalMins;
			}
	
			long thisTotalMins;
			
			thisTotalMins = (thisEvent.m_eventDate.floatYear - 1) * 12 * 31 * 24 * 60; //y
			if (m_showBCAD == false || thisEvent.m_eventDate.ADBC == true)
			{
				if (m_showBCECE == false || thisEvent.m_eventDate.BCECE == false)
				{
					if (m_showMonth==true && thisEvent.m_eventDate.month != 0)
						thisTotalMins += (thisEvent.m_eventDate.month - 1) * 31 * 24 * 60; //m
					if (m_showDay==true && thisEvent.m_eventDate.day != 0)
						thisTotalMins += (thisEvent.m_eventDate.day - 1) * 24 * 60; //d
					if (m_showHour == true)
						thisTotalMins += thisEvent.m_eventDate.hour * 60; //h
					if (m_showMinute == true)
						thisTotalMins += thisEvent.m_eventDate.minute; //m
				}
				else
				{
					thisTotalMins = thisEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;
					thisTotalMins = -thisTotalMins;
				}
			}
			else
			{
				thisTotalMins = thisEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;
				thisTotalMins = -thisTotalMins;
			}
			
			
			long diffTotalMins = testTotalMins - totalMins;
			int increment = 1;
			// An empty span would divide by zero, so a fixed offset of 1 is returned.
			if (diffTotalMins == 0)
				return (increment);
			double pixelsToMinutes = (double)totalAcross / (double)diffTotalMins;

			// Example: ends at 0 and 1000 minutes, totalAcross 500, and thisEvent at 250 give
			// 0.5·250 = 125. The cast truncates toward zero, and an event outside the span gives a
			// negative offset or one beyond totalAcross.
			int offset = (int)(pixelsToMinutes * (thisTotalMins - totalMins));
			return offset;
		}

		/// <summary>
		/// From the first and last events of the category, it chooses the tick unit (incrementType)
		/// and step (amount × 10^numOfZeros). It rounds the end dates outward to whole steps and
		/// measures the wider end label with graphics. It then returns dateSize, the number of
		/// steps numOfDates, and timeLineSize = dateSize × numOfDates.
		/// </summary>
		public void GetTimeLineType( CCategory category, out byte incrementType, out byte amount, out int numOfZeros, out CTimeLineDate newFirstDate, out CTimeLineDate newLastDate, 
			out uint dateSize, out uint numOfDates, out uint timeLineSize, System.Drawing.Graphics graphics )
		{
			newFirstDate = new CTimeLineDate();
			newLastDate = new CTimeLineDate();

			incrementType = 0;
			amount = 0;
			numOfZeros = 0;
			dateSize = timeLineSize = numOfDates = 0;

			CTIEvent firstEvent, lastEvent;
			// The list must not be empty, because element 0 is indexed. The ends are only the true
			// extremes if the list is kept sorted, as InsertEvent does.
			firstEvent = (CTIEvent)category.m_eventList[0];
			lastEvent = (CTIEvent)category.m_eventList[category.m_eventList.Count-1];

			long totalMinutesFirst = 0;
			long totalMinutesLast = 0;
			totalMinutesFirst = (firstEvent.m_eventDate.floatYear - 1) * 12 * 31 * 24 * 60; //y
			if (m_showBCAD == false || firstEvent.m_eventDate.ADBC == true)
			{
				if (m_showBCECE == false || firstEvent.m_eventDate.BCECE == false)
				{	
					// If the other end is BC/BCE, the AD end keeps only its year part, so a span
					// that crosses eras is measured in whole years.
					if (!(m_showBCAD == true && lastEvent.m_eventDate.ADBC == false) &&
						!(m_showBCECE == true && lastEvent.m_eventDate.BCECE == true))
					{
						if (m_showMonth==true)
							totalMinutesFirst += (firstEvent.m_eventDate.month - 1) * 31 * 24 * 60; //m
						if (m_showDay==true)
							totalMinutesFirst += (firstEvent.m_eventDate.day - 1 ) * 24 * 60; //d
						if (m_showHour==true)
							totalMinutesFirst += firstEvent.m_eventDate.hour * 60; //h
						if (m_showMinute==true)
							totalMinutesFirst += firstEvent.m_eventDate.minute; //m
					}
				}
				else
				{
					totalMinutesFirst = firstEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;
					totalMinutesFirst = -totalMinutesFirst;
				}
			}
			else
			{
				totalMinutesFirst = firstEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;
				totalMinutesFirst = -totalMinutesFirst;
			}

			// A single event makes the span zero and leads to the early return below.
			if (category.m_eventList.Count == 1)
			{
				totalMinutesLast = totalMinutesFirst;
			}
			else
			{
				totalMinutesLast = (lastEvent.m_eventDate.floatYear - 1) * 12 * 31 * 24 * 60;	//y
				if (m_showBCAD == false || lastEvent.m_eventDate.ADBC == true)
				{
					if (m_showBCECE == false || lastEvent.m_eventDate.BCECE == false)
					{
						if (!(m_showBCAD == true && firstEvent.m_eventDate.ADBC == false) &&
							!(m_showBCECE == true && firstEvent.m_eventDate.BCECE == true))
						{
							if (m_showMonth==true)
								totalMinutesLast += (lastEvent.m_eventDate.month - 1) * 31 * 24 * 60; //m
							if (m_showDay==true)
								totalMinutesLast += (lastEvent.m_eventDate.day - 1) * 24 * 60; //d
							if (m_showHour==true)
								totalMinutesLast += lastEvent.m_eventDate.hour * 60; //h
							if (m_showMinute==true)
								totalMinutesLast += lastEvent.m_eventDate.minute; //m
						}
					}
					else
					{
						totalMinutesLast = lastEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;	//y
						totalMinutesLast = -totalMinutesLast;
					}
				}
				else
				{
					totalMinutesLast = lastEvent.m_eventDate.floatYear * 12 * 31 * 24 * 60;	//y
					totalMinutesLast = -totalMinutesLast;
				}
			}

			long totalMinutes = totalMinutesLast - totalMinutesFirst;

			if (totalMinutes < 0)
				totalMinutes = -totalMinutes;

			// Zero span: one date with no width. The other outputs stay 0, and the two dates are
			// new CTimeLineDate objects that are not filled in.
			if (totalMinutes == 0)
			{
				numOfDates = 1;
				timeLineSize = 0;
				return;
			}

			numOfZeros = 0;
			long minutes = 0;
			long hours = 0;
			long days = 0;
			long months = 0;

			// Whole years of span, with 535680 minutes a year. The finer units are computed only
			// for spans up to 2 years and stay 0 otherwise.
			long years = totalMinutes / 60 / 24 / 31 / 12;
			if (years <= 2)
			{
				minutes = totalMinutes;
				hours = totalMinutes / 60;
				days = totalMinutes / 60 / 24;
				months = totalMinutes / 60 / 24 / 31;
			}

			// Finer units need a span under a year and a first event after the AD origin
			// (totalMinutesFirst > 0). The ladders cover every span that reaches them (at most 179
			// minutes, 71 hours or 35 months), so amount is never left at 0 for the divisions
			// below.
			if (hours <= 2 && years < 1 && totalMinutesFirst > 0)
			{
				incrementType = GraphicalViewTab.MINUTE;

				if (minutes <= 10)
					amount = 2;
				else if (minutes <= 20)
					amount = 5;
				else if (minutes <= 40)
					amount = 10;
				else if (minutes <= 80)
					amount = 20;
				else if (minutes <= 100)
					amount = 25;
				else if (minutes <= 200)
					amount = 50;
			}
			else if (days <= 2 && years < 1 && totalMinutesFirst > 0)
			{
				incrementType = GraphicalViewTab.HOUR;

				if (hours <= 10)
					amount = 2;
				else if (hours <= 20)
					amount = 5;
				else if (hours <= 40)
					amount = 10;
				else if (hours <= 80)
					amount = 20;
			}
			else if (months <= 2 && years < 1 && totalMinutesFirst > 0)
			{
				incrementType = GraphicalViewTab.DAY;

				if (days <= 10)
					amount = 2;
				else if (days <= 20)
					amount = 5;
				else if (days <= 40)
					amount = 10;
				else if (days <= 80)
					amount = 20;
				else 
					amount = 25;
			}
			else if (years <= 2 && totalMinutesFirst > 0)
			{
				incrementType = GraphicalViewTab.MONTH;

				if (months <= 10)
					amount = 2;
				else if (months <= 20)
					amount = 5;
				else if (months <= 40)
					amount = 10;
			}
			else
			{
				// Tries thresholds of 10^n/2, 10^n, 2·10^n, 4·10^n and 8·10^n for n = 1, 2, and so
				// on, with steps 1, 2, 5, 10 and 20 times 10^(n-1). Example: 150 years fails every
				// n=1 test and stops at 150 ≤ 200 with amount 5 and numOfZeros 1, a 50-year step.
				// 21 years gives a 10-year step.
				int testIndex = 1;
				while (true)
				{
					if (years <= (1 * Math.Pow(10, (testIndex)) / 2))
					{
						incrementType = GraphicalViewTab.YEAR;
						amount = 1;
						numOfZeros = testIndex - 1;
						break;
					}
					if (years <= (1 * Math.Pow(10, (testIndex))))
					{
						incrementType = GraphicalViewTab.YEAR;
						amount = 2;
						numOfZeros = testIndex - 1;
						break;
					}
					if (years <= (2 * Math.Pow(10, (testIndex))))
					{
						incrementType = GraphicalViewTab.YEAR;
						amount = 5;
						numOfZeros = testIndex - 1;
						break;
					}
					if (years <= (4 * Math.Pow(10, (testIndex))))
					{
						incrementType = GraphicalViewTab.YEAR;
						amount = 10;
						numOfZeros = testIndex - 1;
						break;
					}
					if (years <= (8 * Math.Pow(10, (testIndex))))
					{
						incrementType = GraphicalViewTab.YEAR;
						amount = 20;
						numOfZeros = testIndex - 1;
						break; 
					}
					testIndex++;
				}
			}
			
			// Both copies start from the event dates and are then rounded to tick boundaries
			// below.
			newFirstDate = firstEvent.m_eventDate.Copy();
			newLastDate = lastEvent.m_eventDate.Copy();

			// From here minutes, hours, days and months hold the absolute position of the first
			// event, not the span.
			minutes = totalMinutesFirst;
			hours = totalMinutesFirst / 60;
			days = totalMinutesFirst / 60 / 24;
			months = totalMinutesFirst / 60 / 24 / 31;

			long minutes2 = totalMinutesLast;
			long hours2 = totalMinutesLast / 60;
			long days2 = totalMinutesLast / 60 / 24;
			long months2 = totalMinutesLast / 60 / 24 / 31;

			if (incrementType == GraphicalViewTab.YEAR)
			{
				newFirstDate.month = newFirstDate.day = 1;
				newFirstDate.hour = newFirstDate.minute = 0;

				// Moves years onto a zero-based axis with no year 0: a BC year n becomes -n and an
				// AD year n becomes n-1, so whole-step rounding works across eras.
				if (totalMinutesFirst < 0)
					newFirstDate.floatYear = -newFirstDate.floatYear;
				else
					newFirstDate.floatYear = newFirstDate.floatYear - 1;

				if (totalMinutesLast < 0)
					newLastDate.floatYear = -newLastDate.floatYear;
				else
					newLastDate.floatYear = newLastDate.floatYear - 1;

				long subYears;
				// Rounds down to a multiple of the step. Truncating division moves negative values
				// up, hence the correction: 260 BC with step 50 gives -260 → -250 → -300.
				if (numOfZeros > 0)
				{
					subYears = (long)(newFirstDate.floatYear / (amount * Math.Pow(10, numOfZeros)));
					subYears *= (long)(amount * Math.Pow(10, numOfZeros));

					if (subYears > newFirstDate.floatYear)
						subYears -= (long)(amount * Math.Pow(10, numOfZeros));
				}
				else
				{
					subYears = newFirstDate.floatYear / amount;
					subYears *= amount;

					if (subYears > newFirstDate.floatYear && totalMinutesFirst < 0)
						subYears -= amount;
				}
					
				newFirstDate.floatYear = subYears;

				newLastDate.month = newLastDate.day = 1;
				newLastDate.hour = newLastDate.minute = 0;
	
				// Rounds the last year up to a multiple of the step. For negative values,
				// truncation already rounds up.
				if (numOfZeros > 0)
				{
					subYears = (long)(newLastDate.floatYear / (amount * Math.Pow(10, numOfZeros)));
					subYears *= (long)(amount * Math.Pow(10, numOfZeros));

					if (subYears < newLastDate.floatYear)
						subYears += (long)(amount * Math.Pow(10, numOfZeros));
				}
				else
				{
					subYears = newLastDate.floatYear / amount;
					subYears *= amount;

					if (subYears < newLastDate.floatYear)
						subYears += amount;
				}
				
				// If the last year already sits on a boundary, one more step is added, so the last
				// tick always lies beyond the last event. Example: 2001 AD, axis 2000, step 50
				// gives 2050.
				if (newLastDate.floatYear == subYears)
				{
					subYears += (long)(amount * Math.Pow(10, numOfZeros));
				}
				newLastDate.floatYear = subYears;

				// Converts axis values back to display years: negatives become BC years and the
				// rest get 1 added. Example: first 1 January 1999 AD and last 1 January 2020 AD
				// with step 10 end as 1991 and 2021.
				if (newFirstDate.floatYear < 0)
				{
					newFirstDate.floatYear = -newFirstDate.floatYear;
				}
				else
				{
					newFirstDate.floatYear = newFirstDate.floatYear + 1;
					if (m_showBCAD == true)
						newLastDate.ADBC = true;
					else if (m_showBCECE == true)
						newLastDate.BCECE = false;
				}
				bool lastNegative = false;
				if (newLastDate.floatYear < 0)
				{
					newLastDate.floatYear = -newLastDate.floatYear;
					lastNegative = true;
				}
				else
				{
					newLastDate.floatYear = newLastDate.floatYear + 1;
					if (m_showBCAD == true)
						newLastDate.ADBC = true;
					else if (m_showBCECE == true)
						newLastDate.BCECE = false;
				}

				// ConvertEventDateToString reads the global flags, so they are saved and set to
				// year-only for measuring. No return may occur before they are restored below.
				bool bShowMonth = m_showMonth;
				bool bShowDay = m_showDay;
				bool bShowHour = m_showHour;
				bool bShowMinute = m_showMinute;

				m_showMonth = m_showDay = m_showHour = m_showMinute = false;
				CTIEvent tempEvent = new CTIEvent();
				tempEvent.m_eventDate = newFirstDate.Copy();
				string dateStr = ConvertEventDateToString( tempEvent, false );
				System.Drawing.Font dateFont;
				dateFont = new System.Drawing.Font("TI Uni", 10);
				// Measures both end labels in "TI Uni" at size 10 and keeps the wider, so every
				// tick label fits.
				System.Drawing.SizeF dateSizeF = graphics.MeasureString(dateStr, dateFont);
				tempEvent.m_eventDate = newLastDate.Copy();
				string dateStr2 = ConvertEventDateToString( tempEvent, false );
				System.Drawing.SizeF dateSizeF2 = graphics.MeasureString(dateStr2, dateFont);
				dateFont.Dispose();

				if (dateSizeF2.Width > dateSizeF.Width)
				{
					dateSize = (uint)dateSizeF2.Width;
				}
				else
				{
					dateSize = (uint)dateSizeF.Width;
				}
				// Widens the label by 30% so neighbouring labels have a gap.
				dateSize = (uint)((float)dateSize * 1.3);

				if (totalMinutesFirst < 0)
					newFirstDate.floatYear = -newFirstDate.floatYear;	

				if (lastNegative == true)
					newLastDate.floatYear = -newLastDate.floatYear;	

				if (totalMinutesFirst >= 0)
					newFirstDate.floatYear = newFirstDate.floatYear - 1;

				if (totalMinutesLast >= 0)
					newLastDate.floatYear = newLastDate.floatYear - 1;

				// Counts steps on the zero-based axis, then converts back to display years. For
				// 1991 to 2021 with step 10, (2020-1990)/10 = 3.
				if (numOfZeros > 0)
				{
					numOfDates = (uint)((newLastDate.floatYear - newFirstDate.floatYear) / (amount * Math.Pow(10, numOfZeros)));
				}
				else
					numOfDates = (uint)(newLastDate.floatYear - newFirstDate.floatYear) / amount;

				if (totalMinutesFirst >= 0)
					newFirstDate.floatYear = newFirstDate.floatYear + 1;

				if (totalMinutesLast >= 0)
					newLastDate.floatYear = newLastDate.floatYear + 1;

				// Example: a 60-pixel label with 3 steps gives a 180-pixel timeline.
				timeLineSize = dateSize * numOfDates;

				if (totalMinutesFirst < 0)
					newFirstDate.floatYear = -newFirstDate.floatYear;	

				if (lastNegative == true)
					newLastDate.floatYear = -newLastDate.floatYear;	

				m_showMonth = bShowMonth;
				m_showDay = bShowDay;
				m_showHour = bShowHour;
				m_showMinute = bShowMinute;
			}
			else if (incrementType == GraphicalViewTab.MINUTE)
			{
				// numOfZeros is changed only in the year loop, so in this and the other finer
				// branches only the plain amount paths run.
				if (numOfZeros > 0)
				{
					minutes = (long)(minutes / (amount * Math.Pow(10, numOfZeros)));
					minutes *= (long)(amount * Math.Pow(10, numOfZeros));
				}
				else
				{
					minutes = minutes / amount;
					minutes *= amount;
				}
				DateFromMinutesAD( newFirstDate, minutes );

				if (numOfZeros > 0)
				{
					minutes2 = (long)(minutes2 / (amount * Math.Pow(10, numOfZeros)));
					minutes2 *= (long)(amount * Math.Pow(10, numOfZeros));

					if (minutes2 < totalMinutesLast)
						minutes2 += (long)(amount * Math.Pow(10, numOfZeros));

				}
				else
				{
					minutes2 = minutes2 / amount;
					minutes2 *= amount;

					if (minutes2 < totalMinutesLast)
						minutes2 += amount;
				}				
				// Same outward rounding on absolute minutes. Example: events at 605 and 650
				// minutes with amount 20 give ticks from 600 to 660, so numOfDates is 3.
				if (totalMinutesLast == minutes2)
				{
					minutes2 += amount;
				}
				DateFromMinutesAD( newLastDate, minutes2 );

				bool bShowMonth = m_showMonth;
				bool bShowDay = m_showDay;
				bool bShowHour = m_showHour;
				bool bShowMinute = m_showMinute;

				// Minute labels show only the hour and minute. m_showYear is set to true on exit
				// rather than restored from a saved value.
				m_showMonth = false;
				m_showDay = false;
				m_showHour = true;
				m_showMinute = true;
				m_showYear = false;

				CTIEvent tempEvent = new CTIEvent();
				tempEvent.m_eventDate = newFirstDate.Copy();
				tempEvent.m_eventDate.showMonth = tempEvent.m_eventDate.showDay = tempEvent.m_eventDate.showHour = tempEvent.m_eventDate.showMinute = true;
				System.Drawing.Font dateFont;
				dateFont = new System.Drawing.Font("TI Uni", 10);
				string dateStr = ConvertEventDateToString( tempEvent, false );
				System.Drawing.SizeF dateSizeF = graphics.MeasureString(dateStr, dateFont);
				tempEvent.m_eventDate = newLastDate.Copy();
				tempEvent.m_eventDate.showMonth = tempEvent.m_eventDate.showDay = tempEvent.m_eventDate.showHour = tempEvent.m_eventDate.showMinute = true;
				string dateStr2 = ConvertEventDateToString( tempEvent, false );
				System.Drawing.SizeF dateSizeF2 = graphics.MeasureString(dateStr2, dateFont);
				dateFont.Dispose();

				if (dateSizeF2.Width > dateSizeF.Width)
				{
					dateSize = (uint)dateSizeF2.Width;
				}
				else
				{
					dateSize = (uint)dateSizeF.Width;
				}
				dateSize = (uint)((float)dateSize * 1.3);

				if (numOfZeros > 0)
				{
					numOfDates = (uint)((minutes2 - minutes) / (amount * Math.Pow(10, numOfZeros)));
				}
				else
					numOfDates = (uint)(minutes2 - minutes) / amount;
						
				timeLineSize = dateSize * numOfDates;

				m_showYear = true;
				m_showMonth = bShowMonth;
				m_showDay = bShowDay;
				m_showHour = bShowHour;
				m_showMinute = bShowMinute;

			}
			else if (incrementType == GraphicalViewTab.HOUR)
			{
				// Hour ticks use the same rounding on whole hours, multiplied back to minutes for
				// DateFromMinutesAD.
				if (numOfZeros > 0)
				{
					hours = (int)(hours / (amount * Math.Pow(10, numOfZeros)));
					hours *= (int)(amount * Math.Pow(10, numOfZeros));
				}
				else
				{
					hours = (int)(hours / amount);
					hours *= amount;
				}
				DateFromMinutesAD( newFirstDate, hours * 60);

				if (numOfZeros > 0)
				{
					hours2 = (int)(hours2 / (amount * Math.Pow(10, numOfZeros)));
					hours2 *= (int)(amount * Math.Pow(10, numOfZeros));

					if (hours2 < totalMinutesLast/60)
						hours2 += (int)(amount * Math.Pow(10, numOfZeros));

				}
				else
				{
					hours2 = (int)(hours2 / amount);
					hours2 *= amount;

					if (hours2 < totalMinutesLast/60)
						hours2 += amount;
				}
				
				if (totalMinutesLast/60 == hours2)
				{
					hours2 += amount;
				}
				DateFromMinutesAD( newLastDate, hours2 * 60);

				bool bShowMonth = m_showMonth;
				bool bShowDay = m_showDay;
				bool bShowHour = m_showHour;
				bool bShowMinute = m_showMinute;

				// Hour labels show everything, so the width covers the full date and time.
				m_showMonth = true;
				m_showDay = true;
				m_showHour = true;
				m_showMinute = true;
				m_showYear = true;

				System.Drawing.Font dateFont;
				dateFont = new System.Drawing.Font("TI Uni", 10);
				CTIEvent tempEvent = new CTIEvent();
				tempEvent.m_eventDate = newFirstDate.Copy();
				tempEvent.m_eventDate.showMonth = tempEvent.m_eventDate.showDay = tempEvent.m_eventDate.showHour = tempEvent.m_eventDate.showMinute = true;
				string dateStr = ConvertEventDateToString( tempEvent, false );
				System.Drawing.SizeF dateSizeF = graphics.MeasureString(dateStr, dateFont);
				tempEvent.m_eventDate = newLastDate.Copy();
				tempEvent.m_eventDate.showMonth = tempEvent.m_eventDate.showDay = tempEvent.m_eventDate.showHour = tempEvent.m_eventDate.showMinute = true;
				string dateStr2 = ConvertEventDateToString( tempEvent, false );
				System.Drawing.SizeF dateSizeF2 = graphics.MeasureString(dateStr2, dateFont);
				dateFont.Dispose();

				if (dateSizeF2.Width > dateSizeF.Width)
				{
					dateSize = (uint)dateSizeF2.Width;
				}
				else
				{
					dateSize = (uint)dateSizeF.Width;
				}
				dateSize = (uint)((float)dateSize * 1.3);

				if (numOfZeros > 0)
				{
					numOfDates = (uint)((hours2 - hours) / (amount * Math.Pow(10, numOfZeros)));
				}
				else
					numOfDates = (uint)(hours2 - hours) / amount;
						
				timeLineSize = dateSize * numOfDates;

				m_showYear = true;
				m_showMonth = bShowMonth;
				m_showDay = bShowDay;
				m_showHour = bShowHour;
				m_showMinute = bShowMinute;
			}
			else if (incrementType == GraphicalViewTab.DAY)
			{
				// Day ticks round on whole 31-day-month days; each count of days is converted back
				// to minutes by multiplying by 1440.
				if (numOfZeros > 0)
				{
					days = (int)(days / (amount * Math.Pow(10, numOfZeros)));
					days *= (int)(amount * Math.Pow(10, numOfZeros));
				}
				else
				{
					days = (int)(days / amount);
					days *= amount;
				}
				DateFromMinutesAD( newFirstDate, days * 24 * 60);

				if (numOfZeros > 0)
				{
					days2 = (int)(days2 / (amount * Math.Pow(10, numOfZeros)));
					days2 *= (int)(amount * Math.Pow(10, numOfZeros));

					if (days2 < totalMinutesLast/24/60)
						days2 += (int)(amount * Math.Pow(10, numOfZeros));

				}
				else
				{
					days2 = (int)(days2 / amount);
					days2 *= amount;

					if (days2 < totalMinutesLast/24/60)
						days2 += amount;
				}
				if (totalMinutesLast/24/60 == days2)
				{
					days2 += amount;
				}
				DateFromMinutesAD( newLastDate, days2 * 24 * 60);

				bool bShowMonth = m_showMonth;
				bool bShowDay = m_showDay;
				bool bShowHour = m_showHour;
				bool bShowMinute = m_showMinute;

				// Day labels show only the month and day. The year is hidden while measuring and
				// set to true again afterwards.
				m_showMonth = true;
				m_showDay = true;
				m_showHour = false;
				m_showMinute = false;
				m_showYear = false;

				System.Drawing.Font dateFont;
				dateFont = new System.Drawing.Font("TI Uni", 10);
				CTIEvent tempEvent = new CTIEvent();
				tempEvent.m_eventDate = newFirstDate.Copy();
				tempEvent.m_eventDate.showMonth = tempEvent.m_eventDate.showDay = tempEvent.m_eventDate.showHour = tempEvent.m_eventDate.showMinute = true;
				string dateStr = ConvertEventDateToString( tempEvent, false );
				System.Drawing.SizeF dateSizeF = graphics.MeasureString(dateStr, dateFont);
				tempEvent.m_eventDate = newLastDate.Copy();
				tempEvent.m_eventDate.showMonth = tempEvent.m_eventDate.showDay = tempEvent.m_eventDate.showHour = tempEvent.m_eventDate.showMinute = true;
				string dateStr2 = ConvertEventDateToString( tempEvent, false );
				System.Drawing.SizeF dateSizeF2 = graphics.MeasureString(dateStr2, dateFont);
				dateFont.Dispose();

				if (dateSizeF2.Width > dateSizeF.Width)
				{
					dateSize = (uint)dateSizeF2.Width;
				}
				else
				{
					dateSize = (uint)dateSizeF.Width;
				}
				dateSize = (uint)((float)dateSize * 1.3);

				if (numOfZeros > 0)
				{
					numOfDates = (uint)((days2 - days) / (amount * Math.Pow(10, numOfZeros)));
				}
				else
					numOfDates = (uint)(days2 - days) / amount;
						
				timeLineSize = dateSize * numOfDates;

				m_showYear = true;
				m_showMonth = bShowMonth;
				m_showDay = bShowDay;
				m_showHour = bShowHour;
				m_showMinute = bShowMinute;

			}
			else if (incrementType == GraphicalViewTab.MONTH)
			{
				// Month ticks round on whole 31-day months (44640 minutes each).
				if (numOfZeros > 0)
				{
					months = (int)(months / (amount * Math.Pow(10, numOfZeros)));
					months *= (int)(amount * Math.Pow(10, numOfZeros));
				}
				else
				{
					months = (int)(months / amount);
					months *= amount;
				}
				DateFromMinutesAD( newFirstDate, months * 31 * 24 * 60);

				if (numOfZeros > 0)
				{
					months2 = (int)(months2 / (amount * Math.Pow(10, numOfZeros)));
					months2 *= (int)(amount * Math.Pow(10, numOfZeros));

					if (months2 < totalMinutesLast/31/24/60)
						months2 += (int)(amount * Math.Pow(10, numOfZeros));

				}
				else
				{
					months2 = (int)(months2 / amount);
					months2 *= amount;

					if (months2 < totalMinutesLast/31/24/60)
						months2 += amount;
				}
				if (totalMinutesLast/31/24/60 == months2)
				{
					months2 += amount;
				}
				DateFromMinutesAD( newLastDate, months2 * 31 * 24 * 60);

				bool bShowMonth = m_showMonth;
				bool bShowDay = m_showDay;
				bool bShowHour = m_showHour;
				bool bShowMinute = m_showMinute;

				// Month labels show the month and year.
				m_showMonth = true;
				m_showMinute = m_showDay = m_showHour = false;
				m_showYear = true;

				System.Drawing.Font dateFont;
				dateFont = new System.Drawing.Font("TI Uni", 10);
				CTIEvent tempEvent = new CTIEvent();
				tempEvent.m_eventDate = newFirstDate.Copy();
				tempEvent.m_eventDate.showMonth = tempEvent.m_eventDate.showDay = tempEvent.m_eventDate.showHour = tempEvent.m_eventDate.showMinute = true;
				string dateStr = ConvertEventDateToString( tempEvent, false );
				System.Drawing.SizeF dateSizeF = graphics.MeasureString(dateStr, dateFont);
				tempEvent.m_eventDate = newLastDate.Copy();
				tempEvent.m_eventDate.showMonth = tempEvent.m_eventDate.showDay = tempEvent.m_eventDate.showHour = tempEvent.m_eventDate.showMinute = true;
				string dateStr2 = ConvertEventDateToString( tempEvent, false );
				System.Drawing.SizeF dateSizeF2 = graphics.MeasureString(dateStr2, dateFont);
				dateFont.Dispose();
				if (dateSizeF2.Width > dateSizeF.Width)
				{
					dateSize = (uint)dateSizeF2.Width;
				}
				else
				{
					dateSize = (uint)dateSizeF.Width;
				}
				dateSize = (uint)((float)dateSize * 1.3);

				if (numOfZeros > 0)
				{
					numOfDates = (uint)((months2 - months) / (amount * Math.Pow(10, numOfZeros)));
				}
				else
					numOfDates = (uint)(months2 - months) / amount;
						
				timeLineSize = dateSize * numOfDates;

				m_showYear = true;
				m_showMonth = bShowMonth;
				m_showMinute = bShowMinute;
				m_showDay = bShowDay;
				m_showHour = bShowHour;
			}
		}
		
		/// <summary>
		/// Inverse of the AD minute encoding; it expects a count of 0 or more. Example:
		/// 535680+44640+1440+61 gives year 2, month 2, day 2, hour 1, minute 1.
		/// </summary>
		public void DateFromMinutesAD( CTimeLineDate date, long mins )
		{
			long thisMins = mins;
			date.floatYear = (int)(thisMins / 60 / 24 / 31 / 12);
			thisMins -= date.floatYear * 12 * 31 * 24 * 60;
			date.floatYear = date.floatYear + 1;
			date.month = (byte)(thisMins / 60 / 24 / 31);
			thisMins -= date.month * 31 * 24 * 60;
			date.month = (byte)(date.month + 1);
			date.day = (byte)(thisMins / 60 / 24);
			thisMins -= date.day * 24*60;
			date.day = (byte)(date.day + 1);
			date.hour = (byte)(thisMins / 60);
			thisMins -= date.hour * 60;
			date.minute = (byte)(thisMins);
		}

		/// <summary>
		/// The same minute count IsLess uses, for a single date: show-flag-dependent for AD dates
		/// and minus year × 535680 for BC/BCE dates.
		/// </summary>
		public long MinutesFromDate( CTimeLineDate date )
		{
			long mins = (date.floatYear - 1) * 12 * 31 * 24 * 60;
			if (m_showBCAD == false || date.ADBC == true)
			{
				if (m_showBCECE == false || date.BCECE == false)
				{
					if (m_showMonth == true)
						mins += (date.month - 1) * 31 * 24 * 60;
					if (m_showDay == true)
						mins += (date.day - 1) * 24 * 60;
					if (m_showHour == true)
						mins += date.hour * 60;
					if (m_showMinute == true)
						mins += date.minute;
				}
				else
				{
					mins = date.floatYear * 12 * 31 * 24 * 60;
					mins = -mins;
				}
			}
			else
			{
				mins = date.floatYear * 12 * 31 * 24 * 60;
				mins = -mins;
			}
			return mins;
		}

		/// <summary>
		/// Inserts before the first event that the new one sorts before, keeping m_eventList
		/// ascending. It returns the index used; that index is i because currentIndex counts the
		/// events passed.
		/// </summary>
		public int InsertEvent( CCategory category, CTIEvent tiEvent)
		{
			bool bInserted = false;
			int currentIndex = 0;
			for (int i = 0; i < category.m_eventList.Count; i++)
			{
				CTIEvent testEvent = (CTIEvent)category.m_eventList[i];
				// An approximate event goes before the first event with an identical date, while a
				// non-approximate one goes after all events it ties with.
				if (tiEvent.m_bApprox == true &&
					IsEqualDate( tiEvent, testEvent ))
				{
					category.m_eventList.Insert( i, tiEvent );
					bInserted = true;
					break;
				}
				if (IsLess( tiEvent, testEvent ))
				{
					category.m_eventList.Insert( i, tiEvent );
					bInserted = true;
					break;
				}
				currentIndex++;
			}
			// No later event was found, so the event is appended and its index is the new last
			// position.
			if (bInserted == false)
			{
				category.m_eventList.Add( tiEvent );
				currentIndex = category.m_eventList.Count - 1;
			}

			return currentIndex;
		}

		/// <summary>
		/// Adds a base of 31 and 7, two per category, the character lengths of the title, version
		/// and author strings, and each category's own GetSize. A null string here would throw.
		/// </summary>
		public uint GetSize()
		{
			uint size = 31;

			size += (uint)m_categoryList.Count * 2;
			size += (uint)m_titleName.Length;
			size += (uint)m_versionMajor.Length;
			size += (uint)m_author.Length;
			size += 7;
			for (int i = 0; i < m_categoryList.Count; i++)
			{
				CCategory category = (CCategory)m_categoryList[i];
				size += category.GetSize();
			}
			return size;
		}

		/// <summary>
		/// Linear search for the first category whose name matches exactly (case-sensitive,
		/// ordinal); returns null when none match.
		/// </summary>
		public CCategory GetCategory(string name)
		{
			foreach(CCategory category in m_categoryList)
			{
				if (category.m_categoryName == name)
				{
					return category;
				}
			}
			return null;
		}
	}
}
