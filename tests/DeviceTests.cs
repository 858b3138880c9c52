/*
 * Drives transfers to a calculator faked in the registry: the Device key's Product value names the
 * model, and its Folder value points at a folder whose RAM and Archive subfolders receive the
 * variables. After each transfer the tests check what it must leave behind: _busy cleared, the
 * named transfer mutex free, and the temp folder unchanged. Registry values a test alters are
 * restored in finally blocks, because TestApp writes them only once, in its static constructor.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TImeSpan;
using Xunit;

namespace Tests
{
	public class DeviceTests
	{
		/// <summary>
		/// Sets the model that a send checks; each test sets it first because another test may have
		/// left a different model behind.
		/// </summary>
		private static void Product(string product)
		{
			Registry.LocalMachine.CreateSubKey(@"Software\CalteZa\TI Connect\Device").SetValue("Product", product);
		}

		/// <summary>
		/// Whether another thread can take the transfer mutex, as another program would.
		/// </summary>
		private static bool TransferMutexFree()
		{
			bool free = false;
			// A new thread is needed because a Mutex belongs to a thread and its owner can take it
			// again, so a wait on the test thread would succeed even while that thread still held
			// it.
			Thread other = new Thread(() =>
			{
				// WaitOne(0) returns at once; on success the mutex is released straight away, so
				// the probe leaves it as it found it.
				using (Mutex mutex = new Mutex(false, "TITransferMutex{F53CC0D6-7B57-4367-B3E6-90B9EF34A5FE}"))
					if (free = mutex.WaitOne(0))
						mutex.ReleaseMutex();
			});
			other.Start();
			other.Join();
			return free;
		}

		[Fact]
		public void SentTopicLandsInTheCalculatorUnderItsValidatedTitle()
		{
			Product("TI-84Plus");
			using (FrmMain app = TestApp.Start())
			{
				ChildWindow child = app.Open_FileName(TestApp.TopicFile("send"));
				child._topic.m_titleName = "Ancient Rome";
				Config.global.MemoryMode = "FLASH";
				// Snapshot of the temp folder, compared after each send to show that the send's
				// scratch files are gone.
				string[] temp = TestApp.TempFiles();
				child.SendToDevice();
				Assert.False(app._busy);
				Assert.True(TransferMutexFree());
				Assert.Equal(temp, TestApp.TempFiles());
				// The title "Ancient Rome" becomes the variable ANCIENTR: the space is dropped,
				// the letters are upper-cased and the name is cut to eight characters, while the
				// title inside keeps its full text; FLASH mode sends it to Archive.
				string sent = Path.Combine(TestApp.Calculator, "Archive", "ANCIENTR.8xv");
				Assert.Equal("Ancient Rome", ChildWindow.ReadTopic(sent).m_titleName);

				Config.global.MemoryMode = "RAM";
				child.SendToDevice();
				Assert.True(File.Exists(Path.Combine(TestApp.Calculator, "RAM", "ANCIENTR.8xv")));

				// A calculator that can't take the variable: the failure is told and nothing is kept.
				RegistryKey device = Registry.LocalMachine.CreateSubKey(@"Software\CalteZa\TI Connect\Device");
				string broken = Path.Combine(TestApp.Data, "broken");
				Directory.CreateDirectory(broken);
				// A plain file named RAM takes the place of the RAM subfolder, so writing the
				// variable there fails.
				File.WriteAllText(Path.Combine(broken, "RAM"), "");
				device.SetValue("Folder", broken);
				try
				{
					Assert.Single(TestApp.Answering(DialogResult.OK, () => child.SendToDevice()));
				}
				finally
				{
					device.SetValue("Folder", TestApp.Calculator);
				}
				Assert.False(app._busy);
				Assert.True(TransferMutexFree());
				Assert.Equal(temp, TestApp.TempFiles());
			}
		}

		[Fact]
		public void ApplicationIsSentFromTheInstallationFolderAndItsAbsenceIsTold()
		{
			Product("TI-84Plus");
			using (FrmMain app = TestApp.Start())
			{
				MethodInfo send = typeof(FrmMain).GetMethod("_acSendTimespanApp_Execute", BindingFlags.NonPublic | BindingFlags.Instance);
				// Data is also the registered installation directory, which is where the
				// application file is looked for.
				string application = Path.Combine(TestApp.Data, "TImeSpan.8xk");
				File.WriteAllText(application, "application");
				send.Invoke(app, new object[] { null, null });
				Assert.Equal("application", File.ReadAllText(Path.Combine(TestApp.Calculator, "RAM", "TImeSpan.8xk")));

				File.Delete(application);
				Assert.Single(TestApp.Answering(DialogResult.OK, () => send.Invoke(app, new object[] { null, null })));
				Assert.False(app._busy);
				Assert.True(TransferMutexFree());
			}
		}

		[Fact]
		public void OtherCalculatorsAreRefused()
		{
			Product("TI-89");
			try
			{
				using (FrmMain app = TestApp.Start())
				{
					ChildWindow child = app.Open_FileName(TestApp.TopicFile("refused"));
					child._topic.m_titleName = "Refused";
					// The refusal message is the only one shown, and no file named after the title
					// reaches any subfolder of the calculator.
					Assert.Equal(new[] { Resource.IDS_WRONGDEVICE_SEND }, TestApp.Answering(DialogResult.OK, () => child.SendToDevice()));
					Assert.False(app._busy);
					Assert.False(Directory.GetFiles(TestApp.Calculator, "REFUSED.*", SearchOption.AllDirectories).Any());
				}
			}
			finally
			{
				Product("TI-84Plus");
			}
		}

		[Fact]
		public void TopicDroppedFromTheDeviceExplorerOpensAsNewTopic()
		{
			Product("TI-84Plus");
			string ram = Path.Combine(TestApp.Calculator, "RAM");
			Directory.CreateDirectory(ram);
			string xml = TestApp.TopicFile("dropped");
			new TIMESERVLib.SpanClass().ConvertXMLToAppVar(xml, Path.Combine(ram, "DROPPED.8xv"), "Dropped");
			using (FrmMain app = TestApp.Start())
			{
				// The device format is a text stream of lines, each holding a variable type and a
				// file name separated by a tab.
				DataObject data = new DataObject("TIDeviceFiles", new MemoryStream(System.Text.Encoding.ASCII.GetBytes("APPVARIABLE\tDROPPED.8xv\r\n")));
				DragEventArgs drag = new DragEventArgs(data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
				typeof(FrmMain).GetMethod("_frmMain_DragEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(app, new object[] { app, drag });
				Assert.Equal(DragDropEffects.Copy, drag.Effect);
				typeof(FrmMain).GetMethod("OnDragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(app, new object[] { drag });

				ChildWindow child = (ChildWindow)app.MdiChildren.Single();
				Assert.True(TransferMutexFree());
				// The variable is copied into TempDirectoryPath, which must end in a separator for
				// this concatenation to match, and it opens as a new topic titled from its
				// contents.
				Assert.Equal(FrmMain.TempDirectoryPath + "DROPPED.8xv", child.PathName);
				Assert.True(child.IsNewTopic);
				Assert.Equal("Rome", child._topic.m_titleName);

				DragEventArgs program = new DragEventArgs(new DataObject("TIDeviceFiles", new MemoryStream(System.Text.Encoding.ASCII.GetBytes("PROGRAM\tPRGM.8xp"))), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
				typeof(FrmMain).GetMethod("_frmMain_DragEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(app, new object[] { app, program });
				Assert.Equal(DragDropEffects.None, program.Effect);
			}
		}
	}
}
