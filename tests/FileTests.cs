/*
 * Builds the sample topic and the events that the test classes reuse, and checks that a topic
 * survives a write and read through FileSpan's XML and that Config's recent-files list survives a
 * reload.
 */
using System.IO;
using System.Linq;
using Microsoft.Win32;
using TImeSpan;
using Xunit;

namespace Tests
{
	public class FileTests
	{
		/// <summary>
		/// The year goes into floatYear and the ad flag into ADBC; month and day both default to 1.
		/// </summary>
		internal static CTIEvent Event(string name, long year, bool ad, byte month = 1, byte day = 1)
		{
			CTIEvent e = new CTIEvent();
			e.m_eventName = name;
			e.m_eventDescription = name + " happened";
			e.m_eventDate.floatYear = year;
			e.m_eventDate.ADBC = ad;
			e.m_eventDate.month = month;
			e.m_eventDate.day = day;
			return e;
		}

		/// <summary>
		/// Two timelines, one BC event, one circa and plural, events inserted out of order.
		/// </summary>
		internal static Topic SampleTopic()
		{
			Topic topic = new Topic();
			topic.m_titleName = "Rome";
			topic.m_author = "Livy";
			topic.m_versionMajor = "2";
			topic.month = 3; topic.day = 15; topic.year = 2003;
			topic.m_showHour = topic.m_showMinute = false;
			topic.m_showBCAD = true;
			CCategory kings = new CCategory();
			kings.m_categoryName = "Kings";
			topic.m_categoryList.Add(kings);
			// Kings' events are given as Republic, Founding, Empire; the read-back test expects
			// Founding, Republic, Empire, the order of their years BC.
			topic.InsertEvent(kings, Event("Republic", 509, false));
			topic.InsertEvent(kings, Event("Founding", 753, false));
			CTIEvent empire = Event("Empire", 27, false);
			empire.m_bApprox = true;
			topic.InsertEvent(kings, empire);
			CCategory emperors = new CCategory();
			emperors.m_categoryName = "Emperors";
			topic.m_categoryList.Add(emperors);
			CTIEvent fall = Event("Fall", 476, true, 9, 4);
			fall.m_bPlural = true;
			topic.InsertEvent(emperors, fall);
			topic.InsertEvent(emperors, Event("Hadrian", 117, true, 8, 11));
			return topic;
		}

		/// <summary>
		/// Writes the topic to a temp file and returns its text, so that topics can be compared by
		/// their serialized form.
		/// </summary>
		internal static string Xml(Topic topic)
		{
			string path = Path.GetTempFileName();
			FileSpan.WriteTimeLineXML(topic, path);
			string xml = File.ReadAllText(path);
			File.Delete(path);
			return xml;
		}

		[Fact]
		public void WrittenTopicReadsBackTheSame()
		{
			Topic topic = SampleTopic();
			string path = Path.GetTempFileName();
			FileSpan.WriteTimeLineXML(topic, path);
			Topic back = FileSpan.ReadTimeLineXML(path);
			File.Delete(path);

			// The XML comparison covers every field that is written; the checks after it pin the
			// event order, the plural flag and the month.
			Assert.Equal(Xml(topic), Xml(back));
			string[] kings = ((CCategory)back.m_categoryList[0]).m_eventList.Cast<CTIEvent>().Select(e => e.m_eventName).ToArray();
			Assert.Equal(new[] { "Founding", "Republic", "Empire" }, kings);
			CTIEvent fall = (CTIEvent)((CCategory)back.m_categoryList[1]).m_eventList[1];
			Assert.True(fall.m_bPlural);
			Assert.Equal(9, fall.m_eventDate.month);
		}

		[Fact]
		public void RecentFilesAreSavedAndLoaded()
		{
			string path = Path.GetTempFileName();
			// GetTempFileName creates the file, so it is deleted to give Config a path with
			// nothing saved in it.
			File.Delete(path);
			Config config = new Config(path);
			config.MRU.Insert(0, "/data/a.tsd");
			config.MRU.Insert(0, "/data/b.tsd");
			// Adding a and then b gives [b, a]; removing index 1 leaves [b]; adding c gives [c,
			// b]. No save is called, so the fresh Config read shows that each change was written.
			config.MRU.RemoveAt(1);
			config.MRU.Insert(0, "/data/c.tsd");

			Config again = new Config(path);
			Assert.Equal(new[] { "/data/c.tsd", "/data/b.tsd" }, again.MRU.Cast<string>());
			File.Delete(path);

			// Without TI Connect's data folder value, the settings start from their defaults.
			RegistryKey dataKey = Registry.LocalMachine.CreateSubKey(@"Software\CalteZa\TI Connect\Default Directory\UserDatapath");
			// The false argument keeps DeleteValue from throwing if the value is already gone.
			dataKey.DeleteValue("", false);
			try
			{
				Assert.Equal("c:\\", new Config(path).DataPath);
			}
			finally
			{
				dataKey.SetValue("", TestApp.Data);
			}
		}
	}
}
