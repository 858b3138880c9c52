// Stand-ins for TI Connect's host programs that the creator starts: "DeviceExplorer" (lists the
// variables of the connected calculator, the folder of the TIConnect.cs stand-in) and
// "CharacterMap" (shows the calculator's 8-bit characters, those of the TIPlayerUtility.cs
// stand-in). Each window says what it stands in for.
using System;
using System.IO;
using System.Windows.Forms;

namespace TIConnectPrograms
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			string program = args.Length > 0 ? args[0] : "";
			Form form = new Form();
			form.ClientSize = new System.Drawing.Size(360, 300);
			Label label = new Label();
			label.Dock = DockStyle.Top;
			label.Height = 36;
			ListBox list = new ListBox();
			list.Dock = DockStyle.Fill;
			form.Controls.Add(list);
			form.Controls.Add(label);
			if (program == "DeviceExplorer")
			{
				form.Text = "TI DeviceExplorer";
				string folder = TITRANSFERLib.Calculator.Folder;
				label.Text = "Stand-in for TI Connect's DeviceExplorer: the variables of the calculator in " + folder;
				foreach (string memory in new string[] { "RAM", "Archive" })
				{
					string path = folder == null ? null : Path.Combine(folder, memory);
					if (path != null && Directory.Exists(path))
						foreach (string file in Directory.GetFiles(path))
							list.Items.Add(memory + "\t" + Path.GetFileName(file) + "\t" + new FileInfo(file).Length + " bytes");
				}
			}
			else
			{
				form.Text = "TI Character Map";
				label.Text = "Stand-in for TI Connect's Character Map: the calculator's 8-bit characters";
				for (int c = 0x20; c < 0x7F; c += 16)
				{
					string row = c.ToString("X2") + "  ";
					for (int i = c; i < c + 16 && i < 0x7F; i++)
						row += (char)i + " ";
					list.Items.Add(row);
				}
			}
			Application.Run(form);
		}
	}
}
