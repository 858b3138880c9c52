// Stand-in for CreatorUtils, the maker's library that starts TI Connect's helper programs. Each
// program is named in the registry under HKLM\Software\CalteZa\TI Connect\Programs\<name>, values
// "Path" and "Arguments"; the start command registers the stand-ins of stubs/programs there.
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CreatorUtils
{
	public class Caller
	{
		public void StartDevex()
		{
			Start("DeviceExplorer", "TI DeviceExplorer");
		}

		public void StartCharacterMap()
		{
			Start("CharacterMap", "TI Character Map");
		}

		private static void Start(string program, string title)
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\CalteZa\TI Connect\Programs\" + program);
			if (key == null)
			{
				MessageBox.Show(title + " was not found.", "TI Connect");
				return;
			}
			Process.Start(new ProcessStartInfo((string)key.GetValue("Path"), (string)key.GetValue("Arguments", "")) { UseShellExecute = false });
		}
	}
}
