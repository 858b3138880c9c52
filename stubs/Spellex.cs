// Stand-in for SPELLEXWRAPPERLib, the third-party spell-check engine (a COM wrapper) that cannot be
// had here. The engine is licensed by the key given to SetKey; this stand-in accepts no key, so
// OpenSession opens no session. CheckString and CheckBlockDlg always answer SSCE_BAD_SESSION_ID_ERR
// (-2), the engine's code for a call made without an open session, which is what an unlicensed
// caller has. No dictionary, word list or dialog is written. The lexicon and help paths are kept
// and read back.
namespace SPELLEXWRAPPERLib
{
	public interface Spellex
	{
		void Initialize(int hwnd);
		void SetKey(int key);
		string GetMainLexPath();
		void SetMainLexPath(string path);
		void SetMainLexFiles(string files);
		void SetUserLexPath(string path);
		void SetUserLexFiles(string files);
		void SetHelpFile(string file);
		void OpenSession();
		int CheckString(string text, ref int index, ref string spellBuffer, ref string replaceBuffer);
		int CheckBlockDlg(int hwnd, ref string text, int textLength, int bufferSize, short showContext);
	}

	public class SpellexClass : Spellex
	{
		private const int SSCE_BAD_SESSION_ID_ERR = -2;
		private string _mainLexPath = "";
		private string _mainLexFiles = "";
		private string _userLexPath = "";
		private string _userLexFiles = "";
		private string _helpFile = "";

		public void Initialize(int hwnd)
		{
		}

		/// <summary>
		/// No key is valid here: the caller stays unlicensed.
		/// </summary>
		public void SetKey(int key)
		{
		}

		public string GetMainLexPath() { return _mainLexPath; }
		public void SetMainLexPath(string path) { _mainLexPath = path; }
		public void SetMainLexFiles(string files) { _mainLexFiles = files; }
		public void SetUserLexPath(string path) { _userLexPath = path; }
		public void SetUserLexFiles(string files) { _userLexFiles = files; }
		public void SetHelpFile(string file) { _helpFile = file; }

		public void OpenSession()
		{
		}

		public int CheckString(string text, ref int index, ref string spellBuffer, ref string replaceBuffer)
		{
			return SSCE_BAD_SESSION_ID_ERR;
		}

		public int CheckBlockDlg(int hwnd, ref string text, int textLength, int bufferSize, short showContext)
		{
			return SSCE_BAD_SESSION_ID_ERR;
		}
	}
}
