// Stand-in for TIFILEMANAGERLib and TIGroupMgrLib, TI Connect's file manager and group-file
// manager.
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
		public string IdentifyFile(string path)
		{
			throw new System.NotImplementedException("issue 5: IdentifyFile");
		}

		public void CreatorExecute(string creator, string path, string parameters)
		{
			throw new System.NotImplementedException("issue 5: CreatorExecute");
		}

		public void ShowNewCreatorDocDlg(int hwnd, object parameters)
		{
			throw new System.NotImplementedException("issue 5: ShowNewCreatorDocDlg");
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
		public void SplitPath(ref string path, out string member)
		{
			throw new System.NotImplementedException("issue 5: SplitPath");
		}

		public int get_IsGroup(string path)
		{
			throw new System.NotImplementedException("issue 5: get_IsGroup");
		}

		public void GetFile(string group, string member, string destFolder)
		{
			throw new System.NotImplementedException("issue 5: GetFile");
		}

		public void AddFiles(string group, string file, string parameters)
		{
			throw new System.NotImplementedException("issue 5: AddFiles");
		}
	}
}
