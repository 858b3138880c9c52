// Stand-in for TIPLAYERUTILITYLib, TI Connect's text converter between Unicode and the
// calculator's 8-bit text. The 8-bit set taken here is the printable ASCII range with tab, line
// feed and carriage return; every other character becomes '?'.
namespace TIPLAYERUTILITYLib
{
	public enum TITEXTFORMAT
	{
		tiAscii8Bit = 0,
		tiUNICODE = 1,
	}

	public class PlayerUtilityClass
	{
		/// <summary>
		/// Converts text from one format to the other; the converted string is put in result.
		/// </summary>
		public void ConvertText(TITEXTFORMAT from, string text, TITEXTFORMAT to, ref object result)
		{
			System.Text.StringBuilder converted = new System.Text.StringBuilder(text.Length);
			foreach (char c in text)
			{
				bool inSet = (c >= ' ' && c <= '~') || c == '\t' || c == '\n' || c == '\r';
				converted.Append(inSet ? c : '?');
			}
			result = converted.ToString();
		}
	}
}
