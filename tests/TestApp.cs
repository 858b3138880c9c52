using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TImeSpan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The program as its start leaves it: TI Connect's keys in the registry (MONO_REGISTRY_PATH,
	/// set by test.sh), a data folder, and a main window.
	/// </summary>
	public static class TestApp
	{
		public static readonly string Data = NewFolder();
		public static readonly string Calculator = NewFolder();

		static TestApp()
		{
			Registry.LocalMachine.CreateSubKey(@"Software\CalteZa\TI Connect\Default Directory\UserDatapath").SetValue("", Data);
			Registry.LocalMachine.CreateSubKey(@"Software\CalteZa\TImeSpan").SetValue("Installation Directory", Data);
			Registry.LocalMachine.CreateSubKey(@"Software\CalteZa\TI Connect\Device").SetValue("Folder", Calculator);
			Config.global.AutoPersist = false;
			Config.global.DataPath = Data;
		}

		public static FrmMain Start(params string[] args)
		{
			FrmMain main = new FrmMain(args);
			main.CreateControl();
			return main;
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "timespan-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// What the temp folder holds, to tell the scratch files a job leaves behind.
		/// </summary>
		public static string[] TempFiles()
		{
			return Directory.GetFileSystemEntries(Path.GetTempPath());
		}

		public static string TopicFile(string name)
		{
			string path = Path.Combine(Data, name + ".tsd");
			FileSpan.WriteTimeLineXML(FileTests.SampleTopic(), path);
			return path;
		}

		/// <summary>
		/// Runs action, answering each message box it shows; returns their texts. Each other
		/// dialog it shows, in turn, is handed to the next of dialogs, which fills it and closes it.
		/// </summary>
		public static List<string> Answering(DialogResult answer, Action action, params Action<Form>[] dialogs)
		{
			List<string> messages = new List<string>();
			int next = 0;
			List<Form> answering = new List<Form>();
			Exception failure = null;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (!form.Visible || !form.Modal)
						continue;
					if (form.GetType().Name == "MessageBoxForm")
					{
						messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
						form.DialogResult = answer;
						return;
					}
				}
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (answering.Contains(form) || !form.Visible || !form.Modal || next >= dialogs.Length)
						continue;
					// The dialog is answered from the message loop, so that a message box or a
					// dialog it shows is answered by a later tick.
					answering.Add(form);
					Action<Form> dialog = dialogs[next++];
					form.BeginInvoke((MethodInvoker)delegate
					{
						try
						{
							dialog(form);
						}
						catch (Exception e)
						{
							failure = e;
							form.DialogResult = DialogResult.Cancel;
						}
						answering.Remove(form);
					});
					return;
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			if (failure != null)
				throw new Exception("A dialog failed", failure);
			return messages;
		}

		/// <summary>
		/// Clicks the dialog's button of that field name.
		/// </summary>
		public static void Click(Form dialog, string button)
		{
			Field<Button>(dialog, button).PerformClick();
		}

		/// <summary>
		/// Types path into Mono's file dialog and presses its Open or Save button.
		/// </summary>
		public static void ChooseFile(Form dialog, string path)
		{
			FileDialog owner = Field<FileDialog>(dialog, "owner");
			Field<ComboBox>(owner, "fileNameComboBox").Text = path;
			Field<Button>(owner, "openSaveButton").PerformClick();
		}

		public static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); ; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
					return (T)field.GetValue(owner);
			}
		}

		public static void Arguments(FrmMain main, params string[] args)
		{
			typeof(FrmMain).GetMethod("ProcessParameters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, new object[] { args });
		}
	}
}
