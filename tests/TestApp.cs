using System;
using System.IO;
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

		static TestApp()
		{
			Registry.LocalMachine.CreateSubKey(@"Software\CalteZa\TI Connect\Default Directory\UserDatapath").SetValue("", Data);
			Registry.LocalMachine.CreateSubKey(@"Software\CalteZa\TImeSpan").SetValue("Installation Directory", Data);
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

		public static string TopicFile(string name)
		{
			string path = Path.Combine(Data, name + ".tsd");
			FileSpan.WriteTimeLineXML(FileTests.SampleTopic(), path);
			return path;
		}

		public static void Arguments(FrmMain main, params string[] args)
		{
			typeof(FrmMain).GetMethod("ProcessParameters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, new object[] { args });
		}
	}
}
