using System;
using System.Windows.Forms;

namespace TImeSpan
{
	public partial class FrmMain
	{
		/// <summary>
		/// File > Open: picks topic files in the data folder and opens each.
		/// </summary>
		public void OpenFile_Dlg()
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TImeSpan Topics (*.tsd;*.8xv)|*.tsd;*.8xv|TImeSpan Files (*.tsd)|*.tsd|TI-83 Plus AppVars (*.8xv)|*.8xv";
			ofd.Multiselect = true;
			ofd.InitialDirectory = TempDataPath;
			if (ofd.ShowDialog(this) != DialogResult.OK)
				return;
			foreach (string fileName in ofd.FileNames)
				Open_FileName(fileName);
		}
	}
}
