// Stand-in for CreatorUtils, the maker's library that starts TI Connect's helper programs.
namespace CreatorUtils
{
	public class Caller
	{
		public void StartDevex()
		{
			throw new System.NotImplementedException("issue 6: device explorer");
		}

		public void StartCharacterMap()
		{
			throw new System.NotImplementedException("issue 6: character map");
		}
	}
}
