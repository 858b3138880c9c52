using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace TImeSpan
{
	public partial class ChildWindow
	{
		/// <summary>
		/// Watches the data folder for .8xv files changed or created outside the program. FrmMain
		/// creates it; its events arrive on a worker thread.
		/// </summary>
		public static FileSystemWatcher _fsw;

		public const string TOPIC_FILTER = "TImeSpan Files (*.tsd)|*.tsd|TI-83 Plus AppVars (*.8xv)|*.8xv";

		/// <summary>
		/// Asks for a new file, with the name checks of _sfd_FileOk run when Save is pressed, and
		/// saves there. False when cancelled or not saved.
		/// </summary>
		public bool SaveAs()
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.OverwritePrompt = false;
			sfd.FileName = Path.GetFileName(_pathName.Replace('\\', Path.DirectorySeparatorChar));
			if (_pathName.ToLower().EndsWith(".8xv"))
				sfd.FilterIndex = 2;
			string fileName = AskFile(sfd, _sfd_FileOk);
			return fileName != null && SaveAs(fileName);
		}

		private delegate void FileOkCheck(out int intResult, ref string strFileName, out string strUpdatedFileName);

		/// <summary>
		/// Shows the topic file dialog in the data folder, with check run when the user presses OK
		/// (its intResult 0 keeps the dialog open). The name check gave, or null when cancelled.
		/// </summary>
		private string AskFile(FileDialog dialog, FileOkCheck check)
		{
			dialog.Filter = TOPIC_FILTER;
			dialog.InitialDirectory = ((FrmMain) this.MdiParent).TempDataPath;
			string strUpdatedFileName = null;
			dialog.FileOk += delegate(object sender, CancelEventArgs e)
			{
				int intResult;
				string strFileName = dialog.FileName;
				check(out intResult, ref strFileName, out strUpdatedFileName);
				e.Cancel = intResult == 0;
			};
			return dialog.ShowDialog(this) == DialogResult.OK ? strUpdatedFileName : null;
		}

		/// <summary>
		/// Saves the topic to fileName, which the window then shows, locks and lists in the recent
		/// files; a later Save writes there.
		/// </summary>
		public bool SaveAs(string fileName)
		{
			UnLockFile();
			string oldPath = _pathName;
			bool oldNew = _newTopic;
			bool oldGroup = _isGroup;
			PathName = fileName;
			_newTopic = false;
			_isGroup = false;
			if (!Save())
			{
				UnLockFile();
				_pathName = oldPath;
				_newTopic = oldNew;
				_isGroup = oldGroup;
				LockFile(_pathName);
				return false;
			}
			Text = _topic.m_titleName;
			((FrmMain) this.MdiParent).AddMRU(fileName);
			return true;
		}

		/// <summary>
		/// Edit > Insert From File: adds the timelines of a topic file to this topic.
		/// </summary>
		public void Import()
		{
			string fileName = AskFile(new OpenFileDialog(), _sfd_FileOkImport);
			if (fileName != null)
				Import(fileName);
		}

		/// <summary>
		/// Adds the timelines of the topic in fileName, their events converted to this topic's date
		/// format. Nothing is added when the topic would hold more than MAX_TIMELINES.
		/// </summary>
		public bool Import(string fileName)
		{
			Topic imported;
			try
			{
				imported = ReadTopic(fileName);
			}
			catch (Exception)
			{
				MessageBox.Show(Resource.IDS_CANNOT_IMPORT, Resource.IDS_APP_TITLE);
				return false;
			}
			if (_topic.m_categoryList.Count + imported.m_categoryList.Count > Resource.MAX_TIMELINES)
			{
				MessageBox.Show(Resource.IDS_MAXIMUM_TIMELINES_DURING_IMPORT, Resource.IDS_APP_TITLE);
				return false;
			}
			foreach (CCategory category in imported.m_categoryList)
			{
				foreach (CTIEvent tiEvent in category.m_eventList)
					AdjustEvent(tiEvent, imported.m_showBCAD, imported.m_showBCECE, _topic);
				_topic.m_categoryList.Add(category);
			}
			_isModified = true;
			UpdateActiveView();
			return true;
		}

		/// <summary>
		/// Reads a .tsd file, or a .8xv through its XML.
		/// </summary>
		public static Topic ReadTopic(string fileName)
		{
			if (!fileName.ToLower().EndsWith(".8xv"))
				return FileSpan.ReadTimeLineXML(fileName);
			string xmlFileName = Path.GetTempFileName();
			new TIMESERVLib.SpanClass().ConvertAppVarToXML(fileName, xmlFileName);
			Topic topic = FileSpan.ReadTimeLineXML(xmlFileName);
			File.Delete(xmlFileName);
			return topic;
		}

		/// <summary>
		/// A .8xv under the data folder changed: each window showing it without unsaved changes
		/// reads it again, on its own thread.
		/// </summary>
		public static void OnChanged(object source, FileSystemEventArgs e)
		{
			string changed = Path.GetFullPath(e.FullPath);
			Form[] forms = new Form[Application.OpenForms.Count];
			((System.Collections.ICollection) Application.OpenForms).CopyTo(forms, 0);
			foreach (Form form in forms)
			{
				ChildWindow window = form as ChildWindow;
				if (window == null || window._isModified || window._pathName == null)
					continue;
				if (Path.GetFullPath(window._pathName.Replace('\\', Path.DirectorySeparatorChar)) != changed)
					continue;
				window.BeginInvoke(new MethodInvoker(window.Reload));
			}
		}

		private void Reload()
		{
			if (_isModified)
				return;
			try
			{
				_topic = ReadTopic(_pathName);
			}
			catch (Exception)
			{
				return;
			}
			if (_curCategoryIDX >= _topic.m_categoryList.Count)
				_curCategoryIDX = 0;
			if (_curEventIDX >= CurCategory.m_eventList.Count)
				_curEventIDX = 0;
			Text = _topic.m_titleName;
			UpdateActiveView();
		}
	}
}
