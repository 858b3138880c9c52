// Stand-in for TIVAREXLib, TI Connect's library of calculator variable-name rules. Written from
// the calls the program makes, for the TI-83 Plus family.
namespace TIVAREXLib
{
	public enum ti_data_types
	{
		DATA_PROGRAM = 5,
	}

	public enum tagENU_TIDEVICETYPE
	{
		TIDEVICE_83P_BLACK_PRESLAUNCH = 3,
	}

	public enum TIDEVICETYPE
	{
	}

	public interface IVarEx
	{
		void ValidateVarName(ti_data_types type, TIDEVICETYPE device, ref string name);
	}

	public class TIVarExClass : IVarEx
	{
		private const int MAX_NAME = 8;

		/// <summary>
		/// Rewrites the name into a valid variable name: upper case, letters and digits only,
		/// beginning with a letter, at most 8 characters. A valid name is left as it is.
		/// </summary>
		public void ValidateVarName(ti_data_types type, TIDEVICETYPE device, ref string name)
		{
			System.Text.StringBuilder valid = new System.Text.StringBuilder();
			foreach (char c in (name ?? "").ToUpperInvariant())
			{
				if ((c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
					valid.Append(c);
			}
			if (valid.Length == 0 || !char.IsLetter(valid[0]))
				valid.Insert(0, 'A');
			if (valid.Length > MAX_NAME)
				valid.Length = MAX_NAME;
			name = valid.ToString();
		}
	}
}
