/*
 * Maps each DeviceType to a two-character file extension, and maps a filename back to a
 * DeviceType. GetDeviceExtension is a plain switch over the extension constants, while
 * GetDeviceTypeFromFilename looks at the characters after the last dot. The two directions are
 * therefore not exact inverses wherever two device types share one extension.
 */
using System;

namespace TImeSpan
{
	/// <summary>
	/// Code Role : 副檔名
	/// </summary>
	public class DeviceFileExtensions
	{
		public DeviceFileExtensions()
		{
		}

		public const string TI73Extension = "73";
		public const string TI83Extension = "83";
		public const string TI83PExtension = "8x";
		public const string TI86Extension = "86";
		public const string TI89Extension = "89";
		public const string TI92Extension = "92";
		public const string TI92PExtension = "9x";
		public const string V200Extension = "v2";
		/// <summary>
		/// TI83Plus and TI84Plus both return "8x", so a TI84Plus file named this way reads back as
		/// TI83Plus. Any type without a case, including Undefined, gets "??".
		/// </summary>
		public static string GetDeviceExtension(DeviceType deviceType)
		{
			switch(deviceType)
			{
				case DeviceType.TI73: 			{ return TI73Extension; }
				case DeviceType.TI83: 			{ return TI83Extension; }
				case DeviceType.TI83Plus: 		{ return TI83PExtension; }
				case DeviceType.TI84Plus: 		{ return TI83PExtension; }
				case DeviceType.TI86: 			{ return TI86Extension; }
				case DeviceType.TI89: 			{ return TI89Extension; }
				case DeviceType.TI92: 			{ return TI92Extension; }
				case DeviceType.TI92Plus: 		{ return TI92PExtension; }
				case DeviceType.V200: 			{ return V200Extension; }
				default: 						{ return "??"; }
			}
		}

		/// <summary>
		/// A check succeeds when the last occurrence of an extension starts right after the last
		/// dot, so only the first two characters of the suffix decide. For "prog.8xp" the dot is at
		/// index 4 and "8x" is at 5, giving TI83Plus. Checks run in order and the first hit wins.
		/// No dot, or no matching prefix, gives Undefined.
		/// </summary>
		public static DeviceType GetDeviceTypeFromFilename(string filename)
		{
			
			// Lowercasing first makes "PROG.8XP" match the lowercase constants "8x", "9x" and
			// "v2".
			string lowerFilename = filename.ToLower();
			int lastDot = lowerFilename.LastIndexOf('.');
			if( lastDot == -1) { return DeviceType.Undefined; }
			if( lowerFilename.LastIndexOf(TI73Extension) == (lastDot + 1) ) { return DeviceType.TI73; }
			if( lowerFilename.LastIndexOf(TI83Extension) == (lastDot + 1) ) { return DeviceType.TI83; }
			if( lowerFilename.LastIndexOf(TI83PExtension) == (lastDot + 1))  { return DeviceType.TI83Plus; }	// coincidently, TI84+ is
																												// probably the same.
			if( lowerFilename.LastIndexOf(TI86Extension) == (lastDot + 1)) { return DeviceType.TI86; }
			if( lowerFilename.LastIndexOf(TI89Extension) == (lastDot + 1)) { return DeviceType.TI89; }
			if( lowerFilename.LastIndexOf(TI92Extension) == (lastDot + 1)) { return DeviceType.TI92; }
			if( lowerFilename.LastIndexOf(TI92PExtension) == (lastDot + 1)) { return DeviceType.TI92Plus; }
			if( lowerFilename.LastIndexOf(V200Extension) == (lastDot + 1)) { return DeviceType.V200; }
			return DeviceType.Undefined;
		}
	}
}
