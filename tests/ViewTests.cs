/*
 * Builds a topic with eighty added events, then uses reflection to call the views' private paint
 * and print-page methods on Graphics objects the tests create. One test checks that painting into
 * a bitmap leaves the blackened screen untouched. The other checks that a printed page has no dark
 * pixels below the bottom margin.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using TImeSpan;
using Xunit;

namespace Tests
{
	public class ViewTests
	{
		private static ChildWindow LongTopic(FrmMain app)
		{
			ChildWindow child = app.Open_FileName(TestApp.TopicFile("long"));
			// The print test expects these eighty events to fill more than one page.
			for (int i = 0; i < 80; i++)
				child._topic.InsertEvent(child.CurCategory, FileTests.Event("Year " + i, 1000 + i, true));
			return child;
		}

		[Fact]
		public void GraphicalViewPaintsOnlyWhereItIsAsked()
		{
			using (FrmMain app = TestApp.Start())
			using (Bitmap screen = new Bitmap(500, 500), view = new Bitmap(500, 500))
			{
				GraphicalViewTab graphical = TestApp.Field<GraphicalViewTab>(LongTopic(app), "_graphicalView");
				// The screen's desktop, as other programs' windows would leave it.
				using (Graphics desktop = Graphics.FromHwnd(IntPtr.Zero))
					desktop.Clear(Color.Black);
				using (Graphics g = Graphics.FromImage(view))
					typeof(GraphicalViewTab).GetMethod("PaintIt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(graphical, new object[] { g });
				using (Graphics g = Graphics.FromImage(screen))
					g.CopyFromScreen(0, 0, 0, 0, screen.Size);
				Assert.Equal(Color.Black.ToArgb(), screen.GetPixel(250, 250).ToArgb());
			}
		}

		[Fact]
		public void PrintedPagesStopAtTheBottomMargin()
		{
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = LongTopic(app);
				foreach (string name in new[] { "_graphicalView", "_tableView" })
				{
					object view = TestApp.Field<object>(child, name);
					using (Bitmap page = new Bitmap(850, 1100))
					using (Graphics g = Graphics.FromImage(page))
					{
						g.Clear(Color.White);
						Rectangle margins = new Rectangle(100, 100, 650, 900);
						PrintPageEventArgs e = new PrintPageEventArgs(g, margins, new Rectangle(0, 0, 850, 1100), null);
						// The handler takes a sender and the event arguments, so the view passes
						// itself as sender, and the handler sets HasMorePages on e.
						view.GetType().GetMethod("_printDocument_PrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { view, e });
						Assert.True(e.HasMorePages);
						// The last line may begin at the margin; no text is written below it (the gray
						// lines of the timeline run on).
						int text = 0;
						// Scanning starts 40 pixels below the margin, at y = 1040, which leaves
						// room for a last line that begins at the margin; a red channel under 100
						// counts as text.
						for (int y = margins.Bottom + 40; y < page.Height; y++)
							for (int x = 0; x < page.Width; x++)
								if (page.GetPixel(x, y).R < 100)
									text++;
						Assert.Equal(0, text);
					}
				}
			}
		}
	}
}
