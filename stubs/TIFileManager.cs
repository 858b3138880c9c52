// Stand-in for TIFILEMANAGERLib and TIGroupMgrLib, TI Connect's file manager and group-file
// manager, for TI-83 Plus variable files: "**TI83F*", 1A 0A 00, a 42-byte comment, the 2-byte
// length of the data section, the variable entries (header length, data length, type, 8-byte name,
// version, flag, data length, data), and a checksum of the data section. A group file (.8xg) holds
// several entries. The creators of each kind of file are named in the registry under
// HKLM\Software\CalteZa\TI Connect\Creators\<name>, values "Kind" (IdentifyFile's answer) and
// "Path" (the program); the start command registers this program there.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TIFILEMANAGERLib
{
	public interface TIFileManager
	{
		string IdentifyFile(string path);
		void CreatorExecute(string creator, string path, string parameters);
		void ShowNewCreatorDocDlg(int hwnd, object parameters);
	}

	public class TIFileManagerClass : TIFileManager
	{
		private static readonly byte[] TOPIC_SIGNATURE = Encoding.ASCII.GetBytes("TImeSpan");

		/// <summary>
		/// The kind of the variable file: "TImeSpan.Topic" for a topic app variable, else the
		/// variable's type. Throws for a file that is not a variable file.
		/// </summary>
		public string IdentifyFile(string path)
		{
			byte[] comment;
			List<byte[]> entries = TIGroupMgrLib.VarFile.Read(path, out comment);
			if (entries.Count > 1)
				return "Group";
			byte[] entry = entries[0];
			byte type = TIGroupMgrLib.VarFile.Type(entry);
			if (type != 0x15)
				return "Type" + type.ToString("X2");
			int data = TIGroupMgrLib.VarFile.DataOffset(entry) + 2;
			for (int i = 0; i < TOPIC_SIGNATURE.Length; i++)
				if (data + i >= entry.Length || entry[data + i] != TOPIC_SIGNATURE[i])
					return "AppVar";
			return "TImeSpan.Topic";
		}

		/// <summary>
		/// Opens the file in the creator registered for its kind.
		/// </summary>
		public void CreatorExecute(string creator, string path, string parameters)
		{
			string kind = IdentifyFile(path);
			foreach (KeyValuePair<string, string[]> c in Creators())
			{
				if (c.Value[0] == kind)
				{
					Process.Start(new ProcessStartInfo(c.Value[1], "\"" + path + "\"") { UseShellExecute = false });
					return;
				}
			}
			MessageBox.Show("No creator is registered for files of the kind " + kind + ".", "TI Connect");
		}

		/// <summary>
		/// Lists the registered creators; the chosen one starts with "/NEW".
		/// </summary>
		public void ShowNewCreatorDocDlg(int hwnd, object parameters)
		{
			Dictionary<string, string[]> creators = Creators();
			Form dlg = new Form();
			dlg.Text = "New TI Document";
			dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
			dlg.ClientSize = new System.Drawing.Size(284, 190);
			dlg.StartPosition = FormStartPosition.CenterScreen;
			ListBox list = new ListBox();
			list.SetBounds(12, 12, 260, 134);
			foreach (string name in creators.Keys)
				list.Items.Add(name);
			if (list.Items.Count > 0)
				list.SelectedIndex = 0;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(116, 156, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(197, 156, 75, 23);
			dlg.Controls.AddRange(new Control[] { list, ok, cancel });
			dlg.AcceptButton = ok;
			dlg.CancelButton = cancel;
			if (dlg.ShowDialog() == DialogResult.OK && list.SelectedItem != null)
				Process.Start(new ProcessStartInfo(creators[(string)list.SelectedItem][1], "/NEW") { UseShellExecute = false });
			dlg.Dispose();
		}

		/// <summary>
		/// The registered creators by name: their kind and program.
		/// </summary>
		private static Dictionary<string, string[]> Creators()
		{
			Dictionary<string, string[]> creators = new Dictionary<string, string[]>();
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\CalteZa\TI Connect\Creators");
			if (key == null)
				return creators;
			foreach (string name in key.GetSubKeyNames())
			{
				RegistryKey creator = key.OpenSubKey(name);
				creators[name] = new string[] { (string)creator.GetValue("Kind", ""), (string)creator.GetValue("Path", "") };
			}
			return creators;
		}
	}
}

namespace TIGroupMgrLib
{
	public interface FileManager
	{
		void SplitPath(ref string path, out string member);
		int get_IsGroup(string path);
		void GetFile(string group, string member, string destFolder);
		void AddFiles(string group, string file, string parameters);
	}

	public class FileManagerClass : FileManager
	{
		/// <summary>
		/// Splits "group file\member" (or "/") into the group file's path and the member's name:
		/// the group file is the longest part of the path that is a file (the whole path leaves an
		/// empty member); with none, the split is at the last separator.
		/// </summary>
		public void SplitPath(ref string path, out string member)
		{
			char[] separators = { '\\', '/' };
			string group = path;
			while (group.Length > 0 && !File.Exists(group))
				group = group.Substring(0, Math.Max(0, group.LastIndexOfAny(separators)));
			if (group.Length == 0)
				group = path.Substring(0, Math.Max(0, path.LastIndexOfAny(separators)));
			member = path.Substring(group.Length).TrimStart(separators);
			path = group;
		}

		/// <summary>
		/// 1 for an existing group file (.8xg), else 0.
		/// </summary>
		public int get_IsGroup(string path)
		{
			if (!path.ToLower().EndsWith(".8xg") || !File.Exists(path))
				return 0;
			try
			{
				byte[] comment;
				VarFile.Read(path, out comment);
				return 1;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Writes the member of the group as its own variable file into the folder.
		/// </summary>
		public void GetFile(string group, string member, string destFolder)
		{
			byte[] comment;
			string name = Path.GetFileNameWithoutExtension(member).ToUpper();
			foreach (byte[] entry in VarFile.Read(group, out comment))
			{
				if (VarFile.Name(entry) == name)
				{
					VarFile.Write(Path.Combine(destFolder, member), comment, new List<byte[]> { entry });
					return;
				}
			}
			throw new FileNotFoundException(member + " is not in " + group);
		}

		/// <summary>
		/// Puts the variables of the file into the group, replacing members of the same name.
		/// </summary>
		public void AddFiles(string group, string file, string parameters)
		{
			byte[] comment, ignored;
			List<byte[]> entries = VarFile.Read(group, out comment);
			foreach (byte[] entry in VarFile.Read(file, out ignored))
			{
				int index = entries.FindIndex(e => VarFile.Name(e) == VarFile.Name(entry));
				if (index >= 0)
					entries[index] = entry;
				else
					entries.Add(entry);
			}
			VarFile.Write(group, comment, entries);
		}
	}

	/// <summary>
	/// Reads and writes the entries of a TI-83 Plus variable file.
	/// </summary>
	public static class VarFile
	{
		private static readonly byte[] SIGNATURE = { (byte)'*', (byte)'*', (byte)'T', (byte)'I', (byte)'8', (byte)'3', (byte)'F', (byte)'*', 0x1A, 0x0A, 0x00 };

		public static List<byte[]> Read(string path, out byte[] comment)
		{
			byte[] file = File.ReadAllBytes(path);
			for (int i = 0; i < SIGNATURE.Length; i++)
				if (file.Length < 57 || file[i] != SIGNATURE[i])
					throw new InvalidDataException(path + " is not a TI-83 Plus variable file");
			comment = new byte[42];
			Array.Copy(file, 11, comment, 0, 42);
			int end = 55 + BitConverter.ToUInt16(file, 53);
			List<byte[]> entries = new List<byte[]>();
			for (int at = 55; at < end; )
			{
				int size = 2 + BitConverter.ToUInt16(file, at) + 2 + BitConverter.ToUInt16(file, at + 2);
				byte[] entry = new byte[size];
				Array.Copy(file, at, entry, 0, size);
				entries.Add(entry);
				at += size;
			}
			if (entries.Count == 0)
				throw new InvalidDataException(path + " holds no variable");
			return entries;
		}

		public static void Write(string path, byte[] comment, List<byte[]> entries)
		{
			MemoryStream data = new MemoryStream();
			foreach (byte[] entry in entries)
				data.Write(entry, 0, entry.Length);
			byte[] bytes = data.ToArray();
			int sum = 0;
			foreach (byte b in bytes)
				sum += b;
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				w.Write(SIGNATURE);
				w.Write(comment);
				w.Write((ushort)bytes.Length);
				w.Write(bytes);
				w.Write((ushort)sum);
			}
		}

		public static byte Type(byte[] entry)
		{
			return entry[4];
		}

		public static string Name(byte[] entry)
		{
			return Encoding.ASCII.GetString(entry, 5, 8).TrimEnd('\0');
		}

		public static int DataOffset(byte[] entry)
		{
			return 2 + BitConverter.ToUInt16(entry, 0) + 2;
		}
	}
}
