/*
 * Checks how Topic formats event dates as text, orders events within a category, and chooses a
 * timeline range for each category. The Topic helper always shows BC/AD and can switch to
 * day-first dates and hour-minute display.
 */
using System.Drawing;
using System.Linq;
using TImeSpan;
using Xunit;

namespace Tests
{
	public class DateRuleTests
	{
		private static Topic Topic(bool ddmm = false, bool hours = false)
		{
			Topic topic = new Topic();
			topic.m_showBCAD = true;
			topic.m_DDMMYYYYMode = ddmm;
			topic.m_showHour = topic.m_showMinute = hours;
			return topic;
		}

		[Fact]
		public void DatesReadAsTheTopicShowsThem()
		{
			CTIEvent fall = FileTests.Event("Fall", 476, true, 9, 4);
			// Month comes first by default; DDMMYYYY mode swaps day and month.
			Assert.Equal("9/4/476 AD", Topic().ConvertEventDateToString(fall, true));
			Assert.Equal("4/9/476 AD", Topic(ddmm: true).ConvertEventDateToString(fall, true));

			fall.m_eventDate.hour = 0;
			fall.m_eventDate.minute = 5;
			// Hour 0 shows as 12 AM, and the minute is padded to two digits.
			Assert.Equal("9/4/476 AD 12:05 AM", Topic(hours: true).ConvertEventDateToString(fall, true));
			fall.m_eventDate.hour = 13;
			fall.m_bApprox = true;
			// Hour 13 shows as 1 PM, and an approximate date gets the "c. " prefix.
			Assert.Equal("c. 9/4/476 AD 1:05 PM", Topic(hours: true).ConvertEventDateToString(fall, true));

			CTIEvent dinosaurs = FileTests.Event("Dinosaurs", 2500000, false);
			// 2500000 BC prints as 2.5 MILL with no million flag; Earth prints as 4.5 BILL with
			// the billion flag set.
			Assert.Equal("2.5 MILL BC", Topic().ConvertEventDateToString(dinosaurs, true));
			CTIEvent earth = FileTests.Event("Earth", 4500000000, false);
			earth.m_eventDate.billion = true;
			Assert.Equal("4.5 BILL BC", Topic().ConvertEventDateToString(earth, true));
		}

		[Fact]
		public void EventsSortByDateWithCircaFirstAmongEqualDates()
		{
			Topic topic = Topic();
			CCategory category = new CCategory();
			topic.InsertEvent(category, FileTests.Event("1 AD", 1, true));
			topic.InsertEvent(category, FileTests.Event("753 BC", 753, false));
			topic.InsertEvent(category, FileTests.Event("65 MILL BC", 65000000, false));
			topic.InsertEvent(category, FileTests.Event("Sept 476", 476, true, 9, 4));
			topic.InsertEvent(category, FileTests.Event("Jan 476", 476, true, 1, 4));
			CTIEvent circa = FileTests.Event("c. Jan 476", 476, true, 1, 4);
			circa.m_bApprox = true;
			// InsertEvent returns the new event's index. The circa event shares "Jan 476"'s date
			// and lands at 3, just before it.
			Assert.Equal(3, topic.InsertEvent(category, circa));
			Assert.Equal(new[] { "65 MILL BC", "753 BC", "1 AD", "c. Jan 476", "Jan 476", "Sept 476" },
				category.m_eventList.Cast<CTIEvent>().Select(e => e.m_eventName));
			// 1 BC sorts before 1 AD even though both have year 1, so the era takes part in the
			// comparison.
			Assert.True(topic.IsLess(FileTests.Event("1 BC", 1, false), FileTests.Event("1 AD", 1, true)));
			Assert.False(topic.IsLess(FileTests.Event("1 AD", 1, true), FileTests.Event("1 BC", 1, false)));
		}

		[Fact]
		public void TimelineScaleSpansItsEvents()
		{
			Topic topic = FileTests.SampleTopic();
			byte increment, amount;
			int zeros;
			CTimeLineDate first, last;
			uint dateSize, dates, size;
			using (Bitmap bitmap = new Bitmap(10, 10))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				foreach (CCategory category in topic.m_categoryList)
				{
					topic.GetTimeLineType(category, out increment, out amount, out zeros, out first, out last, out dateSize, out dates, out size, graphics);
					// The first and last dates are wrapped in events so that IsLess can compare
					// them with the category's first and last events.
					CTIEvent start = new CTIEvent(), end = new CTIEvent();
					start.m_eventDate = first;
					end.m_eventDate = last;
					CTIEvent firstEvent = (CTIEvent)category.m_eventList[0], lastEvent = (CTIEvent)category.m_eventList[category.m_eventList.Count - 1];
					Assert.False(topic.IsLess(firstEvent, start));
					Assert.False(topic.IsLess(end, lastEvent));
					Assert.True(amount > 0);
					Assert.True(dates >= 2);
					Assert.True(size > 0);
				}
			}
		}
	}
}
