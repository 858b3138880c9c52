/*
 * Checks that a topic survives conversion to TI-83 Plus app-variable files. A topic written as
 * .tsd XML is saved as an .8xv and reopened. The bytes that ConvertXMLToAppVar writes are checked
 * field by field against the variable-file layout. A member of a group file is opened through a
 * "group\member" path, edited, and saved back into the group.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TImeSpan;
using TIMESERVLib;
using Xunit;

namespace Tests
{
	public class CalculatorFileTests
	{
		/// <summary>
		/// The sample topic with BC years up to 999 billion, a million-year one, and events showing
		/// each of the date parts.
		/// </summary>
		private static Topic WideTopic()
		{
			Topic topic = FileTests.SampleTopic();
			topic.m_showHour = topic.m_showMinute = true;
			topic.m_DDMMYYYYMode = true;
			CCategory kings = (CCategory)topic.m_categoryList[0];
			// The year 999999999999 tests the widest BC year; Dinosaurs gives its full year and
			// also sets the million flag.
			topic.InsertEvent(kings, FileTests.Event("Earth", 999999999999, false));
			CTIEvent dinosaurs = FileTests.Event("Dinosaurs", 65000000, false);
			dinosaurs.m_eventDate.million = true;
			topic.InsertEvent(kings, dinosaurs);
			CTIEvent moon = FileTests.Event("Moon", 1969, true, 7, 20);
			moon.m_eventDate.hour = 20;
			moon.m_eventDate.minute = 17;
			CTIEvent year = FileTests.Event("Year only", 1000, true);
			year.m_eventDate.showMonth = false;
			topic.InsertEvent((CCategory)topic.m_categoryList[1], moon);
			topic.InsertEvent((CCategory)topic.m_categoryList[1], year);
			return topic;
		}

		[Fact]
		public void TopicSurvivesSavingAsAppVarAndOpeningIt()
		{
			Topic topic = WideTopic();
			string tsd = Path.Combine(TestApp.Data, "wide.tsd"), appVar = Path.Combine(TestApp.Data, "WIDE.8xv");
			FileSpan.WriteTimeLineXML(topic, tsd);
			// The second TestApp.Start opens the .8xv in a new FrmMain, so the topic compared
			// below is read back from the saved file.
			using (FrmMain app = TestApp.Start())
				Assert.True(app.Open_FileName(tsd).SaveAs(appVar));
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(appVar);
				// Comparing the serialized XML means every field that reaches the XML must survive
				// the app-variable conversion.
				Assert.Equal(FileTests.Xml(topic), FileTests.Xml(child._topic));

				// Saving leaves no scratch file; a file another program holds open is not saved.
				string[] temp = TestApp.TempFiles();
				// Setting _isModified makes Save write the file; comparing TempFiles before and
				// after catches any leftover scratch file.
				child._isModified = true;
				Assert.True(child.Save());
				Assert.Equal(temp, TestApp.TempFiles());
				child._isModified = true;
				// The open read stream with FileShare.Read blocks writing. Answering must report
				// exactly the sharing message, and Save must fail while the topic stays modified.
				using (new FileStream(appVar, FileMode.Open, FileAccess.Read, FileShare.Read))
					Assert.Equal(new[] { Resource.IDS_FILE_SHARING_EXCEPTION }, TestApp.Answering(DialogResult.OK, () => Assert.False(child.Save())));
				Assert.True(child._isModified);
				child._isModified = false;
			}
			// The variable's content length, after the file header (55) and the variable's (17).
			Assert.Equal(topic.GetSize(), (uint)BitConverter.ToUInt16(File.ReadAllBytes(appVar), 55 + 17));
		}

		[Fact]
		public void AppVarFileHasTheVariableFileLayout()
		{
			string xml = Path.Combine(TestApp.Data, "layout.tsd"), appVar = Path.Combine(TestApp.Data, "layout.8xv");
			FileSpan.WriteTimeLineXML(FileTests.SampleTopic(), xml);
			new SpanClass().ConvertXMLToAppVar(xml, appVar, "A title longer than the forty-two bytes of the comment");
			byte[] file = File.ReadAllBytes(appVar);

			Assert.Equal("**TI83F*\x1A\n\0", new string(file.Take(11).Select(b => (char)b).ToArray()));
			// The 54-character title is cut to its first 42 bytes, the size of the comment field.
			Assert.Equal("A title longer than the forty-two bytes of", new string(file.Skip(11).Take(42).Select(b => (char)b).ToArray()));
			int dataLength = BitConverter.ToUInt16(file, 53);
			// 57 is the 55-byte file header plus the 2-byte checksum that follows the data
			// section.
			Assert.Equal(file.Length - 57, dataLength);
			byte[] data = file.Skip(55).Take(dataLength).ToArray();
			// The entry header length is 13, which counts data length (2), type (1), name (8),
			// version (1) and flag (1).
			Assert.Equal(0x0D, BitConverter.ToUInt16(data, 0));
			Assert.Equal(0x15, data[4]);
			Assert.Equal("LAYOUT\0\0", new string(data.Skip(5).Take(8).Select(b => (char)b).ToArray()));
			Assert.Equal(BitConverter.ToUInt16(data, 2), BitConverter.ToUInt16(data, 15));
			// The app variable's data begins with its own 2-byte length, so the entry's data
			// length is that length plus 2.
			Assert.Equal(BitConverter.ToUInt16(data, 2), BitConverter.ToUInt16(data, 17) + 2);
			Assert.Equal(data.Sum(b => b) & 0xFFFF, BitConverter.ToUInt16(file, file.Length - 2));
		}

		[Fact]
		public void GroupMemberOpensAndSavesBackIntoTheGroup()
		{
			string xml = Path.Combine(TestApp.Data, "member.tsd"), member = Path.Combine(TestApp.Data, "MEMBER.8xv");
			string group = Path.Combine(TestApp.Data, "class.8xg");
			FileSpan.WriteTimeLineXML(FileTests.SampleTopic(), xml);
			new SpanClass().ConvertXMLToAppVar(xml, member, "Rome");
			// A single-variable file copied to .8xg reads as a group with one member, because both
			// use the same layout.
			File.Copy(member, group, true);

			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(group + "\\MEMBER.8xv");
				Assert.True(child._isGroup);
				Assert.Equal("Rome", child._topic.m_titleName);
				child._topic.m_titleName = "Carthage";
				Assert.True(child.Save());
				// The recent-file list records the group file, not the member path that was
				// opened.
				Assert.Equal(group, Config.global.MRU[0]);
			}
			// Deleting the member first means the check reads the copy that GetFile extracts from
			// the saved group.
			File.Delete(member);
			new TIGroupMgrLib.FileManagerClass().GetFile(group, "MEMBER.8xv", TestApp.Data);
			Assert.Equal("Carthage", ChildWindow.ReadTopic(member).m_titleName);
		}
	}
}
