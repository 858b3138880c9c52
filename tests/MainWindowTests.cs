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
		public void SettingsAreKeptInTheDataFolder()
		{
			using (FrmMain app = TestApp.Start())
			{
				Config.global.AuthorName = "Livy";
				Config again = new Config(TestApp.Data + "\\" + Config.IniFileName);
				Assert.Equal("Livy", again.AuthorName);
			}
		}
	}
}
