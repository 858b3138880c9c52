using System;
using System.IO;
using System.Windows.Forms;

namespace TImeSpan
{
	public partial class ChildWindow
	{
		/// <summary>
		/// Watches the data folder for .8xv files changed or created outside the program. FrmMain
		/// creates it.
		/// </summary>
		public static FileSystemWatcher _fsw;

		public bool SaveAs()
		{
			throw new NotImplementedException("issue 4: Save As");
		}

		public void Import()
		{
			throw new NotImplementedException("issue 4: Insert From File");
		}

		public static void OnChanged(object source, FileSystemEventArgs e)
		{
		}
	}
}
