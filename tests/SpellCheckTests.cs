/*
 * Runs a spell check whose engine refuses every text, and checks that the topic's serialized XML
 * and its cleared modified flag come out unchanged.
 */
using System.Windows.Forms;
using TImeSpan;
using Xunit;

namespace Tests
{
	public class SpellCheckTests
	{
		[Fact]
		public void UnlicensedSpellCheckLeavesTheTopicAsItWas()
		{
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("spell"));
				((CTIEvent)child.CurCategory.m_eventList[0]).m_eventDescription = "Teh citty was fownded";
				string before = FileTests.Xml(child._topic);
				// The flag is cleared after the edit, so only the spell check could set it again.
				child._isModified = false;

				var messages = TestApp.Answering(DialogResult.Yes, () => child.SpellCheckTopic());
				// The engine refuses each text, so each timeline ends in the prompt for the next.
				Assert.Equal(new[] { Resource.IDS_NEXTTIMELINE, Resource.IDS_DONE_SPELLCHECKING }, messages);
				Assert.Equal(before, FileTests.Xml(child._topic));
				Assert.False(child._isModified);
			}
		}
	}
}
