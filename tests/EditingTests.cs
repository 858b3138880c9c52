/*
 * Exercises the editing commands of a ChildWindow opened over the sample topic, whose Kings
 * timeline holds Founding, Republic and Empire and whose Emperors timeline holds Hadrian and Fall.
 * Dialogs are filled by the handlers passed to TestApp.Answering, each taking the next modal
 * dialog in turn, while message boxes are answered automatically and their texts returned for
 * checking. Private controls are reached by field name through TestApp.Field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TImeSpan;
using Xunit;

namespace Tests
{
	public class EditingTests
	{
		/// <summary>
		/// Returns the event names in list order, so that assertions can check where an insert
		/// landed.
		/// </summary>
		private static string[] Names(CCategory category)
		{
			return category.m_eventList.Cast<CTIEvent>().Select(e => e.m_eventName).ToArray();
		}

		[Fact]
		public void NewTimelineAndNewEventGoWhereTheDialogsSay()
		{
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("new"));
				TestApp.Answering(DialogResult.OK, () => Assert.True(child.NewTimeline()), dlg =>
				{
					((NewTimelineDlg)dlg)._TimeLineName = "Punic Wars";
					TestApp.Click(dlg, "_okButton");
				});
				// The new timeline follows the sample's two, so it becomes index 2.
				Assert.Equal(2, child._curCategoryIDX);
				Assert.Equal("Punic Wars", child.CurCategory.m_categoryName);

				// Each invalid year is refused with a message box, which gives the two messages;
				// the next dialog found, an EventDate, is then given 1500.
				List<string> messages = TestApp.Answering(DialogResult.OK, () => Assert.True(child.NewEvent()), dlg =>
				{
					TestApp.Field<TextBox>(dlg, "_year").Text = "12x";
					TestApp.Click(dlg, "_okButton");
					TestApp.Field<TextBox>(dlg, "_year").Text = "1.2.3m";
					TestApp.Click(dlg, "_okButton");
				}, dlg =>
				{
					Assert.IsType<EventDate>(dlg);
					TestApp.Field<TextBox>(dlg, "_year").Text = "1500";
					TestApp.Click(dlg, "_okButton");
				});
				Assert.Equal(2, messages.Count);
				// The new event takes a numbered default name and sits at index 0, ahead of the
				// event the timeline started with.
				Assert.Equal(new[] { "Event Name1", "Event Name" }, Names(child.CurCategory));
				Assert.Equal(1500, ((CTIEvent)child.CurCategory.m_eventList[0]).m_eventDate.floatYear);
				Assert.True(child._isModified);

				TestApp.Answering(DialogResult.OK, () => Assert.True(child.RenameEvent()), dlg =>
				{
					// The rename dialog starts from the current event, which is the one just
					// added.
					Assert.Equal("Event Name1", ((NewEventNameDlg)dlg)._EventName);
					((NewEventNameDlg)dlg)._EventName = "Zama";
					TestApp.Click(dlg, "_okButton");
				});
				Assert.Equal("Zama", child.CurEvent.m_eventName);
			}
		}

		[Fact]
		public void TheLastEventAndTimelineCannotBeDeleted()
		{
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("delete"));
				// With two timelines, the first delete asks and succeeds; with one left, the next
				// delete is refused outright with a single message.
				Assert.Equal(new[] { Resource.IDS_DELETE_TIMELINE_QUESTION }, TestApp.Answering(DialogResult.Yes, () => Assert.True(child.DeleteTimeline())));
				Assert.Equal(new[] { Resource.IDS_MINIMUM_TIMELINES }, TestApp.Answering(DialogResult.OK, () => Assert.False(child.DeleteTimeline())));

				while (child.CurCategory.m_eventList.Count > 1)
					TestApp.Answering(DialogResult.Yes, () => Assert.True(child.DeleteEvent()));
				Assert.Equal(new[] { Resource.IDS_MINIMUM_EVENTS }, TestApp.Answering(DialogResult.OK, () => Assert.False(child.DeleteEvent())));
				TestApp.Answering(DialogResult.No, () => Assert.False(child.DeleteTimeline()));
			}
		}

		[Fact]
		public void EventsAndTimelinesPasteIntoAnotherWindowAsCopies()
		{
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow from = app.Open_FileName(TestApp.TopicFile("from"));
				ChildWindow to = app.Open_FileName(TestApp.TopicFile("to"));
				from._curCategoryIDX = 1;
				// From's current event is now Fall, the second event of Emperors.
				from._curEventIDX = 1;
				from.CopyEvent();
				// Renaming after the copy shows that the paste uses a copy: the pasted event is
				// still named Fall.
				from.CurEvent.m_eventName = "Changed after copying";
				to._curCategoryIDX = 0;
				Assert.True(to.PasteEvent());
				Assert.Equal(new[] { "Founding", "Republic", "Empire", "Fall" }, Names(to.CurCategory));
				// Fall, dated 476 AD, lands last, at index 3, after the three BC events.
				Assert.Equal(3, to._curEventIDX);

				from.CopyTimeline();
				Assert.True(to.PasteTimeline());
				Assert.True(to.PasteTimeline());
				Assert.Equal(4, to._topic.m_categoryList.Count);
				// The two pastes of one copied timeline are separate objects.
				Assert.NotSame(to._topic.m_categoryList[2], to._topic.m_categoryList[3]);
				while (to._topic.m_categoryList.Count < Resource.MAX_TIMELINES)
					to._topic.m_categoryList.Add(new CCategory());
				// Once the list holds MAX_TIMELINES timelines, a paste is refused with one
				// message.
				Assert.Equal(new[] { Resource.IDS_MAXIMUM_TIMELINES }, TestApp.Answering(DialogResult.OK, () => Assert.False(to.PasteTimeline())));
			}
		}

		[Fact]
		public void DateFormatChangeConvertsEveryEvent()
		{
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("format"));
				TestApp.Answering(DialogResult.OK, () => child.Show_DateFormat(), dlg =>
				{
					// BCE/CE is chosen and day and month are turned off; OK then applies the
					// format to every event.
					TestApp.Field<RadioButton>(dlg, "_radioBCECE").Checked = true;
					// The sample is a date of the year 2004.
					Assert.EndsWith(" CE", TestApp.Field<Label>(dlg, "_sampleDateLabel").Text);
					TestApp.Field<CheckBox>(dlg, "_dayCheckBox").Checked = false;
					TestApp.Field<CheckBox>(dlg, "_monthCheckBox").Checked = false;
					TestApp.Click(dlg, "_OKButton");
				});
				Assert.True(child._topic.m_showBCECE);
				CTIEvent founding = (CTIEvent)((CCategory)child._topic.m_categoryList[0]).m_eventList[0];
				CTIEvent fall = (CTIEvent)((CCategory)child._topic.m_categoryList[1]).m_eventList[1];
				Assert.True(founding.m_eventDate.BCECE);
				Assert.False(fall.m_eventDate.BCECE);
				// Turning the month off resets Fall's month from 9 to 1 and hides its day.
				Assert.Equal(1, fall.m_eventDate.month);
				Assert.False(fall.m_eventDate.showDay);
				Assert.Equal("753 BCE", child._topic.ConvertEventDateToString(founding, false));
				// Fall is plural, hence "476's"; the era text follows each event's BCECE flag.
				Assert.Equal("476's CE", child._topic.ConvertEventDateToString(fall, false));

				List<string> refused = TestApp.Answering(DialogResult.OK, () => child.Show_DateFormat(), dlg =>
				{
					TestApp.Field<CheckBox>(dlg, "_eraCheckBox").Checked = false;
					TestApp.Click(dlg, "_OKButton");
				});
				// Turning the era off is refused while a BCE event exists, and Founding keeps its
				// flag.
				Assert.Equal(new[] { Resource.IDS_MUSTDELETEBCEELEMENTS }, refused);
				Assert.True(founding.m_eventDate.BCECE);
			}
		}

		[Fact]
		public void TableShowsTheCurrentEventsRow()
		{
			using (FrmMain app = TestApp.Start())
			{
				// The window is shown so the list has a real size for scrolling and row bounds.
				app.Show();
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("scroll"));
				// Sixty AD events after the three BC ones make 63 rows; index 60 is "Year 57",
				// well below the first screen.
				for (int i = 0; i < 60; i++)
					child._topic.InsertEvent(child.CurCategory, FileTests.Event("Year " + i, 1000 + i, true));
				child._curEventIDX = 60;
				child.UpdateActiveView();
				ListView table = TestApp.Field<TableViewTab>(child, "_tableView")._tableList;
				Assert.True(table.TopItem.Index > 0);
				// The table has scrolled so that the selected row's bottom lies inside the visible
				// area.
				Assert.True(table.SelectedItems[0].Bounds.Bottom <= table.ClientSize.Height);

				// A timeline without events, shown alone, has no row to select.
				child._topic.m_categoryList.Add(new CCategory());
				child._showAllCategories = false;
				child._curCategoryIDX = child._topic.m_categoryList.Count - 1;
				child._curEventIDX = 0;
				child.UpdateActiveView();
				// The empty timeline gives an empty table even with event index 0.
				Assert.Empty(table.Items);
			}
		}

		[Fact]
		public void EventViewShowsTheCurrentEvent()
		{
			using (FrmMain app = TestApp.Start())
			{
				app.Show();
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("eventview"));
				TestApp.Field<TabControl>(child, "_viewControl").SelectedIndex = ChildWindow.EVENT_VIEW_IDX;
				TextBox name = TestApp.Field<TextBox>(TestApp.Field<EventViewTab>(child, "_eventView"), "_eventName");
				child._curCategoryIDX = 0;
				child._curEventIDX = 2;
				child.UpdateActiveView();
				Assert.Equal("Empire", name.Text);

				// An index past the end of the timeline now shown falls back to its first event.
				child._curCategoryIDX = 1;
				child.UpdateActiveView();
				Assert.Equal(0, child._curEventIDX);
				// Emperors has only two events, so index 2 is past its end; its first event is
				// Hadrian.
				Assert.Equal(child.CurEvent.m_eventName, name.Text);
			}
		}

		[Fact]
		public void FileSizeDialogSaysTheSizeInKilobytes()
		{
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("size"));
				string text = null;
				TestApp.Answering(DialogResult.OK, () => child.ShowFileSizeDlg(), dlg =>
				{
					text = TestApp.Field<Label>(dlg, "_message").Text;
					dlg.DialogResult = DialogResult.OK;
				});
				// The size in bytes is divided by 1000 and shown with at most one decimal, so 2345
				// bytes would read "2.3".
				Assert.Equal(string.Format(Resource.IDS_FILESIZE_MSG, (child._topic.GetSize() / 1000.0).ToString("0.#")), text);
			}
		}
	}
}
