/*
 * Declares Win32 constants and P/Invoke signatures for window messaging, window activation and
 * named shared memory. Shared memory needs this order: CreateFileMapping returns a handle,
 * MapViewOfFile turns it into a pointer, UnmapViewOfFile releases that pointer, then CloseHandle
 * closes the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace TImeSpan {
	public class Win32 {
		/// <summary>
		/// Passing this as the window handle sends a message to every top-level window.
		/// </summary>
		public const System.UInt32 HWND_BROADCAST =			0xffff;
		public const System.UInt32 PAGE_NOACCESS            =    0x01;
		public const System.UInt32 PAGE_READONLY            =    0x02;
		public const System.UInt32 PAGE_READWRITE           =    0x04;
		public const System.UInt32 PAGE_WRITECOPY           =    0x08;
  
		/// <summary>
		/// Given as hFile to CreateFileMapping, it makes a mapping backed by the system paging file
		/// instead of a disk file.
		/// </summary>
		public static readonly System.IntPtr INVALID_HANDLE_VALUE = new System.IntPtr(-1);

		public const System.UInt32 FILE_ALL_ACCESS			= 0x1F;		                       
		public const System.UInt32 FILE_MAP_ALL_ACCESS      = 0xF001F;   
		public const System.UInt32 SMTO_BLOCK =	0x0001;
	//---------------------------------------------------------------------------------
	//
	//  Win32 API functions:
	//
	//---------------------------------------------------------------------------------
    [DllImport("user32.dll", CharSet=CharSet.Auto)]
    public static extern System.UInt32 SendMessage(System.UInt32 hWnd, System.UInt32 msg, System.UInt32 wParam, System.IntPtr lParam);
    /// <summary>
    /// Queues the message and returns at once, while SendMessage waits until the target window has
    /// handled it.
    /// </summary>
    [DllImport("user32.dll", CharSet=CharSet.Auto)]
    public static extern System.UInt32 PostMessage(System.UInt32 hWnd, System.UInt32 msg, System.UInt32 wParam, System.IntPtr lParam);
    /// <summary>
    /// With SMTO_BLOCK the caller waits up to uTimeout milliseconds. The target's reply comes back
    /// through result.
    /// </summary>
    [DllImport("user32.dll", CharSet=CharSet.Auto)]
    public static extern System.UInt32 SendMessageTimeout(System.UInt32 hWnd, System.UInt32 msg, System.UInt32 wParam, System.UInt32 lParam, System.UInt32 fuFlags, System.UInt32 uTimeout, ref System.IntPtr result);
	/// <summary>
	/// The same string gives the same message number in every process, so separate programs can
	/// agree on a broadcast message.
	/// </summary>
	[DllImport("user32.dll", CharSet = CharSet.Auto)]
	public static extern System.UInt32 RegisterWindowMessage(System.String messageName);

	  [DllImport("kernel32.dll", CharSet=CharSet.Auto)]
	  public static extern System.IntPtr CreateFileMapping(
	   System.IntPtr hFile,
	   System.IntPtr securityAttributes,
	   System.UInt32 protection,
	   System.UInt32 sizeHigh,
	   System.UInt32 sizeLow,
	   System.String fileMappingName);

	   /// <summary>
	   /// A bytesToMap of zero maps the whole mapping from the given offset.
	   /// </summary>
	   [DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		public static extern System.IntPtr MapViewOfFile(
		 System.IntPtr hFile,
		 System.UInt32 access,
		 System.UInt32 offsetHigh,
		 System.UInt32 offsetLow,
		 System.UInt32 bytesToMap);

		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		public static extern System.UInt32 UnmapViewOfFile(System.IntPtr filePtr);

		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		public static extern System.UInt32 CloseHandle(System.IntPtr hFile);

	[DllImport("user32.dll")]
	public static extern int GetDesktopWindow();


	/// <summary>
	/// Takes a window handle, such as one returned by FindWindow, to bring that program forward.
	/// </summary>
	[DllImport("User32.dll")] 
	public static extern Boolean SetForegroundWindow( IntPtr hWnd );

	[DllImport("User32.dll")] 
	public static extern Boolean BringWindowToTop( IntPtr hWnd );

	[DllImport("User32.dll")] 
	public static extern IntPtr FindWindow( String  lpClassName,  String  lpWindowName);


	}
}
