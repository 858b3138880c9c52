/*
 * Converts between DeviceType values and three families of device strings: display names,
 * hyphenated internal names, and a second internal family used by the IVar lookups. Each
 * Get...Name method is a switch from a type to one family, and GetDeviceType and GetIVarDeviceType
 * switch back from strings to types. The reverse maps accept more strings than the forward maps
 * produce and fold the SE variants onto the Plus types. A string-to-type-to-string round trip can
 * therefore change the string.
 */
namespace TImeSpan
{
	/// <summary>
	/// Code Role : 設備名稱
	/// </summary>
	public class DeviceNames
	{
		public DeviceNames()
		{
		}

		/// <summary>
		/// Shared fallback returned by all three name lookups for Undefined or any other type
		/// without a case.
		/// </summary>
		public const string Undefined = "Undefined";
			

		/// <summary>
		/// Several display names equal their internal names (TI-73, TI-83, TI-86, TI-89, TI-92),
		/// which is why GetDeviceType resolves them without separate cases.
		/// </summary>
		public const string TI73String = "TI-73";
		public const string TI83String = "TI-83";
		public const string TI83PString = "TI-83 Plus";
		public const string TI84PString = "TI-84 Plus";
		public const string TI86String = "TI-86";
		public const string TI89String = "TI-89";
		public const string TI92String = "TI-92";
		public const string TI92PString = "TI-92 Plus";
		public const string V200String = "Voyage 200";

		public const string TI73Internal = "TI-73";
		public const string TI83Internal = "TI-83";
		public const string TI83PInternal = "TI-83P";
		public const string TI83PSEInternal = "TI-83PSE";
		public const string TI84PInternal = "TI-84P";
		public const string TI84PSEInternal = "TI-84PSE";
		public const string TI86Internal = "TI-86";
		public const string TI89Internal = "TI-89";
		public const string TI92Internal = "TI-92";
		public const string TI92PInternal = "TI-92P";
		public const string V200Internal = "V200";

		/// <summary>
		/// Unhyphenated internal family. Within this class only GetDeviceIVarInternalName and
		/// GetIVarDeviceType use it, and the SE entries are accepted but never produced.
		/// </summary>
		public const string TI73IVarInternal = "TI73";
		public const string TI83IVarInternal = "TI83";
		public const string TI83PIVarInternal = "TI83Plus";
		public const string TI83PSEIVarInternal = "TI83PSE";
		public const string TI84PSEIVarInternal = "TI84PSE";
		public const string TI84PIVarInternal = "TI84P";
		public const string TI86IVarInternal = "TI86";
		public const string TI89IVarInternal = "TI89";
		public const string TI92IVarInternal = "TI92";
		public const string TI92PIVarInternal = "TI92P";
		public const string V200IVarInternal = "TIV200";

		/// <summary>
		/// Display name for a type, such as "TI-84 Plus" for TI84Plus.
		/// </summary>
		public static string GetDeviceName(DeviceType type)
		{
			switch(type)
			{
				case DeviceType.TI73:			{ return TI73String; }
				case DeviceType.TI83:			{ return TI83String; }
				case DeviceType.TI83Plus:		{ return TI83PString; }
				case DeviceType.TI84Plus:		{ return TI84PString; }
				case DeviceType.TI86:			{ return TI86String; }
				case DeviceType.TI89:			{ return TI89String; }
				case DeviceType.TI92:			{ return TI92String; }
				case DeviceType.TI92Plus:		{ return TI92PString; }
				case DeviceType.V200:			{ return V200String; }
				default :						{ return Undefined; }
			}
		}

		/// <summary>
		/// TI84Plus yields "TI-84P", never the SE form, even though GetDeviceType accepts both.
		/// </summary>
		public static string GetDeviceInternalName(DeviceType type)
		{
			switch(type)
			{
				case DeviceType.TI73:			{ return TI73Internal; }
				case DeviceType.TI83:			{ return TI83Internal; }
				case DeviceType.TI83Plus:		{ return TI83PInternal; }
				case DeviceType.TI84Plus:		{ return TI84PInternal; }
				case DeviceType.TI86:			{ return TI86Internal; }
				case DeviceType.TI89:			{ return TI89Internal; }
				case DeviceType.TI92:			{ return TI92Internal; }
				case DeviceType.TI92Plus:		{ return TI92PInternal; }
				case DeviceType.V200:			{ return V200Internal; }
				default :						{ return Undefined; }
			}
		}

		/// <summary>
		/// Mirrors GetDeviceInternalName over the IVar family, though the spellings are uneven:
		/// TI84Plus gives "TI84P" while TI83Plus gives "TI83Plus".
		/// </summary>
		public static string GetDeviceIVarInternalName(DeviceType type)
		{
			switch(type)
			{
				case DeviceType.TI73:			{ return TI73IVarInternal; }
				case DeviceType.TI83:			{ return TI83IVarInternal; }
				case DeviceType.TI83Plus:		{ return TI83PIVarInternal; }
				case DeviceType.TI84Plus:		{ return TI84PIVarInternal; }
				case DeviceType.TI86:			{ return TI86IVarInternal; }
				case DeviceType.TI89:			{ return TI89IVarInternal; }
				case DeviceType.TI92:			{ return TI92IVarInternal; }
				case DeviceType.TI92Plus:		{ return TI92PIVarInternal; }
				case DeviceType.V200:			{ return V200IVarInternal; }
				default :						{ return Undefined; }
			}
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so "ti-83p" gives Undefined, and a null string
		/// also falls to default. Internal names, SE variants and the Plus display names all map
		/// here. For example, "TI-83PSE" and "TI-83 Plus" both give TI83Plus, which
		/// GetDeviceInternalName turns back into "TI-83P".
		/// </summary>
		public static DeviceType GetDeviceType(string deviceName) 
		{
			switch(deviceName)
			{	
				case TI73Internal: 				{ return DeviceType.TI73; }
				case TI83Internal: 				{ return DeviceType.TI83; }
			 	case TI83PInternal: 			{ return DeviceType.TI83Plus; }
				case TI83PSEInternal: 			{ return DeviceType.TI83Plus; }
				case TI83PString: 				{ return DeviceType.TI83Plus; }
				case TI84PInternal: 			{ return DeviceType.TI84Plus; }
				case TI84PSEInternal: 			{ return DeviceType.TI84Plus; }
				case TI84PString: 				{ return DeviceType.TI84Plus; }
				case TI86Internal:			 	{ return DeviceType.TI86; }
				case TI89Internal: 				{ return DeviceType.TI89; }
				case TI92Internal: 				{ return DeviceType.TI92; }
				case TI92PString: 				{ return DeviceType.TI92Plus; }
				case TI92PInternal: 			{ return DeviceType.TI92Plus; }
				case V200String: 				{ return DeviceType.V200; }
				case V200Internal:				{ return DeviceType.V200; }
				default: 						{ return DeviceType.Undefined; }
			}	
		}

		/// <summary>
		/// IVar counterpart of GetDeviceType, also exact and case-sensitive. It accepts no display
		/// or hyphenated names, so "TI-84P" gives Undefined here, while "TI84PSE" gives TI84Plus.
		/// </summary>
		public static DeviceType GetIVarDeviceType(string deviceName)
		{
			switch(deviceName)
			{
				case TI73IVarInternal: 			{ return DeviceType.TI73; }
				case TI83IVarInternal: 			{ return DeviceType.TI83; }
				case TI83PIVarInternal: 		{ return DeviceType.TI83Plus; }
				case TI83PSEIVarInternal:		{ return DeviceType.TI83Plus; }
				case TI84PIVarInternal: 		{ return DeviceType.TI84Plus; }
				case TI84PSEIVarInternal: 		{ return DeviceType.TI84Plus; }
				case TI86IVarInternal: 			{ return DeviceType.TI86; }
				case TI89IVarInternal: 			{ return DeviceType.TI89; }
				case TI92IVarInternal: 			{ return DeviceType.TI92; }
				case TI92PIVarInternal: 		{ return DeviceType.TI92Plus; }
				case V200IVarInternal: 			{ return DeviceType.V200; }
				default: 						{ return DeviceType.Undefined; }
			}
		}
	}
}
