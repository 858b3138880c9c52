// Stand-in for TI Connect's device link: TIDETECTLib (device detection), TITRANSFERLib (transfer)
// and TIVARLib (variables).
namespace TIDETECTLib
{
	public interface ILink
	{
	}

	public interface ISpy2
	{
		void FindDevice(int hwnd, out ILink link);
		void GetDefaultDevice(out ILink link);
		void LastUsedSettings(out string os, out string hardware, out string product);
	}

	public class Spy2Class : ISpy2
	{
		public void FindDevice(int hwnd, out ILink link)
		{
			throw new System.NotImplementedException("issue 6: FindDevice");
		}

		public void GetDefaultDevice(out ILink link)
		{
			throw new System.NotImplementedException("issue 6: GetDefaultDevice");
		}

		public void LastUsedSettings(out string os, out string hardware, out string product)
		{
			throw new System.NotImplementedException("issue 6: LastUsedSettings");
		}
	}

	public class SpyClass
	{
		public void ShowCommSettings(out object port, out object cable, out object speed)
		{
			throw new System.NotImplementedException("issue 6: ShowCommSettings");
		}
	}
}

namespace TITRANSFERLib
{
	public enum ti_data_types
	{
		DATA_PROGRAM = 5,
	}

	public interface ILink
	{
	}

	public interface IVar
	{
		void SetType(ti_data_types type);
		void SetFile(string file);
		void SetName(string name);
		void SetMemoryType(int memoryType);
	}

	public interface ITIDataTransfer
	{
		void FileToCalc(ILink link, IVar[] vars, int count);
		void CalcToFile(ILink link, IVar[] vars, int count);
	}

	public class TIDataTransferClass : ITIDataTransfer
	{
		public void FileToCalc(ILink link, IVar[] vars, int count)
		{
			throw new System.NotImplementedException("issue 6: FileToCalc");
		}

		public void CalcToFile(ILink link, IVar[] vars, int count)
		{
			throw new System.NotImplementedException("issue 6: CalcToFile");
		}
	}
}

namespace TIVARLib
{
	public enum ti_data_types
	{
		VarType_Program = 5,
		VarType_AppVar = 21,
	}

	public interface IVar
	{
		void SetType(ti_data_types type);
		void SetFile(string file);
		void SetName(string name);
	}

	public interface TIVar : IVar
	{
	}

	public class TIVarClass : TIVar, TITRANSFERLib.IVar
	{
		public string Name;
		public string File;
		public int Type;
		public int MemoryType;

		public void SetType(ti_data_types type) { Type = (int)type; }
		public void SetType(TITRANSFERLib.ti_data_types type) { Type = (int)type; }
		public void SetFile(string file) { File = file; }
		public void SetName(string name) { Name = name; }
		public void SetMemoryType(int memoryType) { MemoryType = memoryType; }
	}
}
