/*
 * Covers the file commands of a ChildWindow: Save As and Save, Import, Export, Merge, a new topic
 * from its properties dialog, Close All, dropped files, and reloading a changed app variable.
 * Results are checked by reading files back through FileSpan or ChildWindow.ReadTopic. Dialogs,
 * including Mono's file dialogs through TestApp.ChooseFile, are filled by the handlers passed to
 * TestApp.Answering. Timeline counts are measured against Resource.MAX_TIMELINES.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TImeSpan;
using Xunit;

namespace Tests
{
	public class TopicFileTests
	{
		[Fact]
		public void SaveAsMovesTheWindowToTheNewFileAndSaveWritesThere()
		{
			using (FrmMain app = TestApp.Start())
			{
				string old = TestApp.TopicFile("saveas"), copy = Path.Combine(TestApp.Data, "copy.tsd");
				ChildWindow child = app.Open_FileName(old);
				Assert.True(child.SaveAs(copy));
				Assert.Equal(copy, child.PathName);
				// Save As also puts the new path first in the recent files.
				Assert.Equal(copy, Config.global.MRU[0]);

				child._topic.m_titleName = "Carthage";
				child._isModified = true;
				Assert.True(child.Save());
				Assert.False(child._isModified);
				Assert.Equal("Carthage", FileSpan.ReadTimeLineXML(copy).m_titleName);
				// Save writes to the new path only; the original file still holds "Rome".
				Assert.Equal("Rome", FileSpan.ReadTimeLineXML(old).m_titleName);

				// An app variable's name is made valid in its own folder, whose name holds the same text.
				string folder = Path.Combine(TestApp.Data, "punic wars");
				Directory.CreateDirectory(folder);
				// "punic wars" becomes PUNICWAR: the space is dropped, the letters are upper-cased
				// and the name is cut to eight characters; one message reports the renamed file.
				var messages = TestApp.Answering(DialogResult.OK, () => Assert.True(child.SaveAs()), sfd => TestApp.ChooseFile(sfd, Path.Combine(folder, "punic wars.8xv")));
				Assert.Single(messages);
				Assert.Equal(Path.Combine(folder, "PUNICWAR.8xv"), child.PathName);
				Assert.Equal("Carthage", ChildWindow.ReadTopic(child.PathName).m_titleName);
			}
		}

		[Fact]
		public void ImportAddsTimelinesInThisTopicsEraAndRefusesPastTheLimit()
		{
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("importer"));
				Topic other = FileTests.SampleTopic();
				other.m_showBCAD = false;
				other.m_showBCECE = true;
				CTIEvent bce = FileTests.Event("Punic", 264, true);
				bce.m_eventDate.BCECE = true;
				other.InsertEvent((CCategory)other.m_categoryList[1], bce);
				string otherFile = Path.Combine(TestApp.Data, "bce.tsd");
				FileSpan.WriteTimeLineXML(other, otherFile);

				Assert.True(child.Import(otherFile));
				// Import appends the file's two timelines after this topic's two.
				Assert.Equal(4, child._topic.m_categoryList.Count);
				CTIEvent punic = ((CCategory)child._topic.m_categoryList[3]).m_eventList.Cast<CTIEvent>().First(e => e.m_eventName == "Punic");
				// The other topic uses BCE/CE; its BCE event arrives as BC in this BC/AD topic, so
				// ADBC is false.
				Assert.False(punic.m_eventDate.ADBC);
				Assert.True(child._isModified);

				// Eight more imports of two timelines each succeed; the next is refused with one
				// message, and the count then equals the limit.
				for (int i = 0; i < 8; i++)
					Assert.True(child.Import(otherFile));
				Assert.Equal(new[] { Resource.IDS_MAXIMUM_TIMELINES_DURING_IMPORT }, TestApp.Answering(DialogResult.OK, () => Assert.False(child.Import(otherFile))));
				Assert.Equal(Resource.MAX_TIMELINES, child._topic.m_categoryList.Count);

				string garbage = Path.Combine(TestApp.Data, "garbage.tsd");
				File.WriteAllText(garbage, "not a topic");
				// A file that is not a topic is refused with its own message.
				Assert.Equal(new[] { Resource.IDS_CANNOT_IMPORT }, TestApp.Answering(DialogResult.OK, () => Assert.False(child.Import(garbage))));

				// The file chosen is read under its valid variable name, in its own folder.
				child._topic.m_categoryList.RemoveRange(2, child._topic.m_categoryList.Count - 2);
				string folder = Path.Combine(TestApp.Data, "second punic war");
				Directory.CreateDirectory(folder);
				new TIMESERVLib.SpanClass().ConvertXMLToAppVar(otherFile, Path.Combine(folder, "SECONDPU.8xv"), "Punic");
				File.WriteAllText(Path.Combine(folder, "second punic war.8xv"), "");
				// "second punic war" gives SECONDPU; the empty file under the long name is not the
				// one read, since two timelines are added to the two left after the trim.
				Assert.Single(TestApp.Answering(DialogResult.OK, () => child.Import(), ofd => TestApp.ChooseFile(ofd, Path.Combine(folder, "second punic war.8xv"))));
				Assert.Equal(4, child._topic.m_categoryList.Count);
			}
		}

		[Fact]
		public void ExportWritesOnlyTheTickedTimelines()
		{
			string file = Path.Combine(TestApp.Data, "export.tsd");
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("exporter"));
				TestApp.Answering(DialogResult.OK, () => child.Export(), dlg =>
				{
					// Ticks Emperors, the second timeline; the save dialog that follows then gets
					// the path.
					TestApp.Field<CheckedListBox>(dlg, "_listTimelines").SetItemChecked(1, true);
					TestApp.Click(dlg, "_okButton");
				}, sfd => TestApp.ChooseFile(sfd, file));
				Assert.Equal(2, child._topic.m_categoryList.Count);
				// Export leaves the open topic as it was.
				Assert.False(child._isModified);
			}

			Topic exported = FileSpan.ReadTimeLineXML(file);
			Assert.Equal(new[] { "Emperors" }, exported.m_categoryList.Cast<CCategory>().Select(c => c.m_categoryName));
			Assert.Equal("Rome", exported.m_titleName);
			// The exported topic keeps the source's title and date fields.
			Assert.Equal(2003, exported.year);
		}

		[Fact]
		public void MergeAddsOneTimelineOfAllTheirEventsInOrder()
		{
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("merger"));
				Topic topic = child._topic;
				// Closing the dialog without merging leaves the topic unmodified and shows no
				// message.
				var messages = TestApp.Answering(DialogResult.OK, () => child.Merge(), dlg => TestApp.Click(dlg, "_closeButton"));
				Assert.Empty(messages);
				Assert.False(child._isModified);

				// This leaves one free slot, so exactly one merge fits.
				while (topic.m_categoryList.Count < Resource.MAX_TIMELINES - 1)
					topic.m_categoryList.Add(new CCategory());
				messages = TestApp.Answering(DialogResult.OK, () => child.Merge(), dlg =>
				{
					// The first Merge click has no timelines ticked and is refused with a
					// plain-text message; the second merges Kings and Emperors into "All", filling
					// the last slot; the third hits the limit.
					TestApp.Click(dlg, "_mergeButton");
					TestApp.Field<CheckedListBox>(dlg, "_listTimelines").SetItemChecked(0, true);
					TestApp.Field<CheckedListBox>(dlg, "_listTimelines").SetItemChecked(1, true);
					TestApp.Field<TextBox>(dlg, "_timelineName").Text = "All";
					TestApp.Click(dlg, "_mergeButton");
					TestApp.Click(dlg, "_mergeButton");
					TestApp.Click(dlg, "_closeButton");
				});
				Assert.Equal(new[] { "Select two or more timelines to merge.", Resource.IDS_MAXIMUM_TIMELINES_DURING_MERGE }, messages);
				Assert.True(child._isModified);
				CCategory merged = (CCategory)topic.m_categoryList[Resource.MAX_TIMELINES - 1];
				Assert.Equal("All", merged.m_categoryName);
				// The merged timeline holds copies of all five events in date order, BC years
				// first.
				Assert.Equal(new[] { "Founding", "Republic", "Empire", "Hadrian", "Fall" }, merged.m_eventList.Cast<CTIEvent>().Select(e => e.m_eventName));
				Assert.NotSame(((CCategory)topic.m_categoryList[0]).m_eventList[0], merged.m_eventList[0]);

				// With no slot left, Merge is refused before its dialog opens.
				Assert.Equal(new[] { Resource.IDS_MAXIMUM_TIMELINES }, TestApp.Answering(DialogResult.OK, () => child.Merge()));
			}
		}

		[Fact]
		public void NewTopicStartsFromThePropertiesDialogWhenItsDateIsValid()
		{
			using (FrmMain app = TestApp.Start())
			{
				// "/NEW" opens the properties dialog; day 32 is refused with a message, and the
				// next handler then gives 14.
				var messages = TestApp.Answering(DialogResult.OK, () => TestApp.Arguments(app, "/NEW"), dlg =>
				{
					TopicProperties properties = (TopicProperties)dlg;
					properties._topicName.Text = "Carthage";
					properties._day.Text = "32";
					TestApp.Click(dlg, "_okButton");
				}, dlg =>
				{
					((TopicProperties)dlg)._day.Text = "14";
					TestApp.Click(dlg, "_okButton");
				});
				Assert.Single(messages);
				ChildWindow child = (ChildWindow)app.MdiChildren.Single();
				Assert.Equal("Carthage", child.Text);
				Assert.Equal(14, child._topic.day);
				Assert.Equal("Untitled", child.CurCategory.m_categoryName);
				Assert.Single(child.CurCategory.m_eventList);
				Assert.True(child.IsNewTopic);
			}
		}

		[Fact]
		public void CloseAllAsksEachModifiedTopicUntilNoToAll()
		{
			using (FrmMain app = TestApp.Start())
			{
				app.Show();
				string a = TestApp.TopicFile("closeA"), b = TestApp.TopicFile("closeB"), c = TestApp.TopicFile("closeC");
				foreach (string file in new[] { a, b, c })
				{
					ChildWindow child = app.Open_FileName(file);
					child._topic.m_titleName = "Changed";
					child._isModified = true;
				}
				System.Reflection.MethodInfo closeAll = typeof(FrmMain).GetMethod("CloseAllOfIt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				// Cancel in the first save prompt stops Close All and keeps all three windows
				// open.
				TestApp.Answering(DialogResult.OK, () => Assert.False((bool)closeAll.Invoke(app, null)), dlg => TestApp.Click(dlg, "_cancelButton"));
				Assert.Equal(3, app.MdiChildren.Length);

				// Yes saves the first topic; No to All closes the other two without saving, so
				// only a's file holds "Changed".
				TestApp.Answering(DialogResult.OK, () => Assert.True((bool)closeAll.Invoke(app, null)),
					dlg => TestApp.Click(dlg, "_yesButton"), dlg => TestApp.Click(dlg, "_noToAllButton"));
				Assert.Empty(app.MdiChildren);
				Assert.Equal("Changed", FileSpan.ReadTimeLineXML(a).m_titleName);
				Assert.Equal("Rome", FileSpan.ReadTimeLineXML(b).m_titleName);
				Assert.Equal("Rome", FileSpan.ReadTimeLineXML(c).m_titleName);
			}
		}

		[Fact]
		public void DroppedTopicFilesOpen()
		{
			using (FrmMain app = TestApp.Start())
			{
				string file = TestApp.TopicFile("drop");
				// A file-drop data object holding the path opens that file as Open would.
				DragEventArgs drag = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
				typeof(FrmMain).GetMethod("OnDragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(app, new object[] { drag });
				Assert.Equal(file, ((ChildWindow)app.MdiChildren.Single()).PathName);
			}
		}

		[Fact]
		public void ChangedAppVarIsReadAgainUnlessTheWindowHasChanges()
		{
			using (FrmMain app = TestApp.Start())
			{
				app.Show();
				string xml = TestApp.TopicFile("watched"), appVar = Path.Combine(TestApp.Data, "WATCHED.8xv");
				new TIMESERVLib.SpanClass().ConvertXMLToAppVar(xml, appVar, "Rome");
				ChildWindow child = app.Open_FileName(appVar);
				Topic changed = FileTests.SampleTopic();
				changed.m_titleName = "Carthage";
				// The XML is rewritten with the new title and then converted over the open
				// variable.
				FileSpan.WriteTimeLineXML(changed, xml);
				child.UnLockFile();
				new TIMESERVLib.SpanClass().ConvertXMLToAppVar(xml, appVar, "Carthage");

				// The watcher's handler is static and is called directly with the file's folder
				// and name; DoEvents then lets the window's reaction run before the checks.
				ChildWindow.OnChanged(null, new FileSystemEventArgs(WatcherChangeTypes.Changed, TestApp.Data, "WATCHED.8xv"));
				Application.DoEvents();
				Assert.Equal("Carthage", child._topic.m_titleName);
				Assert.Equal("Carthage", child.Text);

				child._topic.m_titleName = "Mine";
				child._isModified = true;
				// A window with unsaved changes keeps its own topic when the file changes.
				ChildWindow.OnChanged(null, new FileSystemEventArgs(WatcherChangeTypes.Changed, TestApp.Data, "WATCHED.8xv"));
				Application.DoEvents();
				Assert.Equal("Mine", child._topic.m_titleName);
				child._isModified = false;
			}
		}
	}
}
