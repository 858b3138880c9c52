/*
 * Declares the numbered device models and document data kinds used across the program, alongside
 * the interop libraries it imports.
 */
using TIDETECTLib;
using TIMESERVLib;
using TIGroupMgrLib;
using TIShelExLib;
using TIVAREXLib;
using TITRANSFERLib;
using TIVARLib;
using NAVTRANSFERLib;
using SPELLEXWRAPPERLib;
using TIPLAYERUTILITYLib;
using TIFILEMANAGERLib;

namespace TImeSpan
{
	public enum DeviceType
	{
		Undefined=0,
		
		// Self numbered

		TI73 = 1,
		TI83 = 2, 
		TI83Plus = 3,
		TI84Plus = 4,
		TI86 = 5,
		TI89 = 6,
		TI92 = 7,
		TI92Plus = 8, 
		V200 = 9,


	}

	/// <summary>
	/// Values are spaced in steps of a thousand, and 6000 is not assigned.
	/// </summary>
	public enum DocDataType
	{
		TI83PAPPVAR 		= 1000,
		TI89APPVAR			= 2000,
		TI92PAPPVAR			= 3000,
		TIVOYAGE200APPVAR   = 4000,
		TITSDFILE			= 5000,
		TIUNKNOWN		    = 7000,

	}

}
