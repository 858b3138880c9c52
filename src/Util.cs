using System;
using System.IO;

namespace TImeSpan
{
	public class Util
	{
		/// <summary>
		/// True for a path inside FrmMain.TempDirectoryPath, the folder where files received from
		/// the device are put for editing.
		/// </summary>
		public static bool IsDeviceEditPath(string path)
		{
			if (path == null)
				return false;
			string folder = Path.GetFullPath(FrmMain.TempDirectoryPath.Replace('\\', Path.DirectorySeparatorChar));
			string full = Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar));
			return full.StartsWith(folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
		}
	}

	public class TIUtil
	{
		/// <summary>
		/// How many characters of text are in set.
		/// </summary>
		public static int CountCharsInString(char[] set, string text)
		{
			int count = 0;
			foreach (char c in text)
			{
				if (Array.IndexOf(set, c) >= 0)
					count++;
			}
			return count;
		}
	}
}
