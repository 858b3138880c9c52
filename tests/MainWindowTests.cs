/*
 * Checks main-window behaviour: the recent-files list and its File menu entries, the remembered
 * window position, command-line arguments and the Options dialog. Private members are reached by
 * reflection, and some shared Config.global values a test changes are set back before it ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TImeSpan;
using Xunit;

namespace Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void OpenedFilesGoFirstInTheRecentFiles()
		{
			using (FrmMain app = TestApp.Start())
			{
				string a = TestApp.TopicFile("a"), b = TestApp.TopicFile("b");
				Assert.NotNull(app.Open_FileName(a));
				Assert.NotNull(app.Open_FileName(b));
				// Opening a file that is already open returns null and opens no second window.
				Assert.Null(app.Open_FileName(a));
				Assert.Equal(2, app.MdiChildren.Length);
				Assert.Equal(new[] { b, a }, Config.global.MRU.Take(2));

				int count = Config.global.MRU.Count;
				string last = Config.global.MRU[count - 1];
				// With the limit equal to the count, adding c pushes the oldest, last entry out
				// while the count stays the same.
				Config.global.MaxMRU = count;
				string c = TestApp.TopicFile("c");
				app.AddMRU(c);
				Assert.Equal(new[] { c, b }, Config.global.MRU.Take(2));
				Assert.Equal(count, Config.global.MRU.Count);
				Assert.DoesNotContain(last, Config.global.MRU);
				Config.global.MaxMRU = 6;

				// A recent file that is gone leaves the list, and the File menu, once it is chosen.
				Action idle = () => typeof(FrmMain).GetMethod("OnIdle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app, new object[] { null, EventArgs.Empty });
				string gone = TestApp.TopicFile("gone");
				app.AddMRU(gone);
				idle();
				File.Delete(gone);
				TestApp.Answering(DialogResult.OK, () => app.Open_FileName(gone));
				idle();
				MenuItem file = TestApp.Field<MenuItem>(app, "_mnuFile");
				// Menu items for recent files carry a Tag of "MRU " plus the path; stripping those
				// four characters must give the list exactly, so the deleted file is gone from
				// both.
				Assert.Equal(Config.global.MRU.Cast<string>(), file.MenuItems.Cast<MenuItem>().Select(m => m.Tag as string).Where(t => t != null && t.StartsWith("MRU ")).Select(t => t.Substring(4)));
			}
		}

		[Fact]
		public void MainWindowComesBackWhereItWasClosed()
		{
			// This Start is not in a using block: Close on the shown form stores its bounds, and
			// the second Start must read them back.
			FrmMain app = TestApp.Start();
			app.Show();
			app.Bounds = new System.Drawing.Rectangle(40, 30, 700, 500);
			app.Close();
			using (app = TestApp.Start())
			{
				app.Show();
				Assert.Equal(new System.Drawing.Rectangle(40, 30, 700, 500), app.Bounds);
			}
		}

		[Fact]
		public void ArgumentsOpenFilesAndCalcMarksTheFollowingOnesNew()
		{
			using (FrmMain app = TestApp.Start())
			{
				string a = TestApp.TopicFile("args1"), b = TestApp.TopicFile("args2");
				// Files after "-calc" open as new topics, titled by the topic inside rather than
				// by the file.
				TestApp.Arguments(app, a, "-calc", b);
				ChildWindow[] children = app.MdiChildren.Cast<ChildWindow>().ToArray();
				Assert.Equal(new[] { a, b }, children.Select(c => c.PathName));
				Assert.False(children[0].IsNewTopic);
				Assert.True(children[1].IsNewTopic);
				Assert.Equal("Rome", children[1].Text);
			}
		}

		[Fact]
		public void OptionsShowTheSettingsAndOkStoresThem()
		{
			using (FrmMain app = TestApp.Start())
			{
				Config.global.AuthorName = "Livy";
				Config.global.MemoryMode = "FLASH";
				MethodInfo options = typeof(FrmMain).GetMethod("_acOptions_Execute", BindingFlags.NonPublic | BindingFlags.Instance);
				TestApp.Answering(DialogResult.OK, () => options.Invoke(app, new object[] { null, null }), dlg =>
				{
					OptionsDlg optionsDlg = (OptionsDlg)dlg;
					Assert.Equal("Livy", optionsDlg._authorName.Text);
					Assert.True(optionsDlg._radioFlash.Checked);
					optionsDlg._authorName.Text = "Polybius";
					optionsDlg._radioRAM.Checked = true;
					optionsDlg._DDMMYYYYRadio.Checked = true;
					TestApp.Click(dlg, "_okButton");
				});
				Assert.Equal("Polybius", Config.global.AuthorName);
				Assert.Equal("RAM", Config.global.MemoryMode);
				Assert.Equal("DDMMYYYY", Config.global.DateFormat);
				// Although TestApp turns AutoPersist off for Config.global, OK writes the ini file
				// in the data folder, as a fresh Config read from it shows.
				Assert.Equal("Polybius", new Config(TestApp.Data + "\\" + Config.IniFileName).AuthorName);
				Config.global.MemoryMode = "FLASH";
				Config.global.DateFormat = "MMDDYYYY";
			}
		}
	}
}
