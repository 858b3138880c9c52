using System.Linq;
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
				Assert.Null(app.Open_FileName(a));
				Assert.Equal(2, app.MdiChildren.Length);
				Assert.Equal(new[] { b, a }, Config.global.MRU.Take(2));

				int count = Config.global.MRU.Count;
				string last = Config.global.MRU[count - 1];
				Config.global.MaxMRU = count;
				string c = TestApp.TopicFile("c");
				app.AddMRU(c);
				Assert.Equal(new[] { c, b }, Config.global.MRU.Take(2));
				Assert.Equal(count, Config.global.MRU.Count);
				Assert.DoesNotContain(last, Config.global.MRU);
				Config.global.MaxMRU = 6;
			}
		}

		[Fact]
		public void ArgumentsOpenFilesAndCalcMarksTheFollowingOnesNew()
		{
			using (FrmMain app = TestApp.Start())
			{
				string a = TestApp.TopicFile("args1"), b = TestApp.TopicFile("args2");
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
				System.Reflection.MethodInfo options = typeof(FrmMain).GetMethod("_acOptions_Execute", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				TestApp.Answering(System.Windows.Forms.DialogResult.OK, () => options.Invoke(app, new object[] { null, null }), dlg =>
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
				Assert.Equal("Polybius", new Config(TestApp.Data + "\\" + Config.IniFileName).AuthorName);
				Config.global.MemoryMode = "FLASH";
				Config.global.DateFormat = "MMDDYYYY";
			}
		}
	}
}
