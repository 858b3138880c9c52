// Stand-in for NAVTRANSFERLib, the class network's transfer library. The class is a folder of this
// machine, named by the registry value HKLM\Software\CalteZa\TI Connect\Class "Folder"; each file
// sent goes into its subfolder of the storage type under the device file name.
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace NAVTRANSFERLib
{
	public interface NavTrans
	{
		void StartTransaction(string xml, ref string reply);
	}

	public class NavTransClass : NavTrans
	{
		/// <summary>
		/// Runs a &lt;Transaction&gt;&lt;Send&gt;&lt;File .../&gt; request; the reply counts the files sent.
		/// </summary>
		public void StartTransaction(string xml, ref string reply)
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\CalteZa\TI Connect\Class");
			if (key == null)
				throw new IOException("No class network is set up.");
			string folder = (string)key.GetValue("Folder");
			XmlDocument request = new XmlDocument();
			request.LoadXml(xml);
			int sent = 0;
			foreach (XmlElement file in request.SelectNodes("/Transaction/Send/File"))
			{
				string local = file.GetAttribute("LocalFileName");
				string target = Path.Combine(folder, file.GetAttribute("DeviceStorageType"));
				Directory.CreateDirectory(target);
				File.Copy(local, Path.Combine(target, file.GetAttribute("DeviceFileName") + Path.GetExtension(local)), true);
				sent++;
			}
			reply = "<Transaction><Send Files=\"" + sent + "\"/></Transaction>";
		}
	}
}
