// Stand-in for TI Connect's device link: TIDETECTLib (device detection), TITRANSFERLib (transfer)
// and TIVARLib (variables). The connected calculator is a folder of this machine, named by the
// registry value HKLM\Software\CalteZa\TI Connect\Device "Folder", with the product name of its
// value "Product" (default "TI-84Plus"). It is connected while the folder exists. Its variables
// are the files of its subfolders RAM and Archive, one file a variable, named after it.
// The transfer object and the link are COM objects, as TI Connect's are: their classes extend
// TIConnectObject, a COM class that libole32.so (stubs/native/ole32.c) creates by handing the
// call back to ComStandIn.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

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
		/// <summary>
		/// TI Connect's device picker: here the one calculator, or null, without asking.
		/// </summary>
		public void FindDevice(int hwnd, out ILink link)
		{
			GetDefaultDevice(out link);
		}

		public void GetDefaultDevice(out ILink link)
		{
			string folder = TITRANSFERLib.Calculator.Folder;
			link = folder != null && Directory.Exists(folder) ? new TITRANSFERLib.Calculator() : null;
		}

		public void LastUsedSettings(out string os, out string hardware, out string product)
		{
			os = "folder";
			hardware = TITRANSFERLib.Calculator.Folder;
			product = TITRANSFERLib.Calculator.Product;
		}
	}

	public class SpyClass
	{
		public void ShowCommSettings(out object port, out object cable, out object speed)
		{
			port = cable = speed = null;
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

	/// <summary>
	/// A COM class of TI Connect's: what ComStandIn creates for it through CoCreateInstance.
	/// </summary>
	[ComImport, Guid("5B1DA2C4-7E9F-4C1B-9B53-0D2F4A6E8C11")]
	public class TIConnectObject
	{
	}

	/// <summary>
	/// The link to the connected calculator.
	/// </summary>
	public class Calculator : TIConnectObject, TIDETECTLib.ILink, ILink
	{
		public const int ARCHIVE = 0x80;

		static Calculator()
		{
			ComStandIn.Register();
		}

		private static RegistryKey Device
		{
			get { return Registry.LocalMachine.OpenSubKey(@"Software\CalteZa\TI Connect\Device"); }
		}

		public static string Folder
		{
			get { return Device == null ? null : (string)Device.GetValue("Folder"); }
		}

		public static string Product
		{
			get { return Device == null ? "TI-84Plus" : (string)Device.GetValue("Product", "TI-84Plus"); }
		}

		/// <summary>
		/// The file of a variable in RAM or Archive: its name and the extension of its file.
		/// </summary>
		public static string VariableFile(int memoryType, string name, string extension)
		{
			return Path.Combine(Path.Combine(Folder, memoryType == ARCHIVE ? "Archive" : "RAM"), name + extension);
		}
	}

	public class TIDataTransferClass : TIConnectObject, ITIDataTransfer
	{
		static TIDataTransferClass()
		{
			ComStandIn.Register();
		}

		/// <summary>
		/// Copies each variable's file into the calculator under the variable's name.
		/// </summary>
		public void FileToCalc(ILink link, IVar[] vars, int count)
		{
			for (int i = 0; i < count; i++)
			{
				TIVARLib.TIVarClass var = (TIVARLib.TIVarClass)vars[i];
				string file = var.File.Replace('\\', Path.DirectorySeparatorChar);
				if (!File.Exists(file))
					throw new COMException("The file " + var.File + " was not found.", unchecked((int)0x80070002));
				string target = Calculator.VariableFile(var.MemoryType, var.Name, Path.GetExtension(file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target, true);
			}
		}

		/// <summary>
		/// Copies each named variable from the calculator into the file its SetFile gave.
		/// </summary>
		public void CalcToFile(ILink link, IVar[] vars, int count)
		{
			for (int i = 0; i < count; i++)
			{
				TIVARLib.TIVarClass var = (TIVARLib.TIVarClass)vars[i];
				string found = null;
				foreach (int memory in new int[] { 0, Calculator.ARCHIVE })
				{
					string folder = Path.GetDirectoryName(Calculator.VariableFile(memory, var.Name, ""));
					if (Directory.Exists(folder))
						foreach (string file in Directory.GetFiles(folder, var.Name + ".*"))
							found = file;
				}
				if (found == null)
					throw new COMException("The variable " + var.Name + " is not on the calculator.", unchecked((int)0x80070002));
				File.Copy(found, var.File.Replace('\\', Path.DirectorySeparatorChar), true);
			}
		}
	}

	/// <summary>
	/// Creates TI Connect's COM objects: libole32.so's CoCreateInstance calls back here for them.
	/// The object made is a plain managed one seen through its COM interface.
	/// </summary>
	public static class ComStandIn
	{
		private delegate int Creator(IntPtr clsid, IntPtr iid, out IntPtr ppv);
		private static Creator _creator;

		[DllImport("ole32.dll")]
		private static extern void RegisterCreator(Creator creator);

		[ComVisible(true)]
		public class Instance
		{
		}

		public static void Register()
		{
			if (_creator != null)
				return;
			_creator = Create;
			RegisterCreator(_creator);
		}

		private static int Create(IntPtr clsid, IntPtr iid, out IntPtr ppv)
		{
			Guid interfaceId = (Guid)Marshal.PtrToStructure(iid, typeof(Guid));
			IntPtr unknown = Marshal.GetIUnknownForObject(new Instance());
			int result = Marshal.QueryInterface(unknown, ref interfaceId, out ppv);
			Marshal.Release(unknown);
			return result;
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

	/// <summary>
	/// A variable to transfer: its name, type, file, and memory (0x80 = Archive, else RAM).
	/// </summary>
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
