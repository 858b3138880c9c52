// Stand-in for NAVTRANSFERLib, the class network's transfer library.
namespace NAVTRANSFERLib
{
	public interface NavTrans
	{
		void StartTransaction(string xml, ref string reply);
	}

	public class NavTransClass : NavTrans
	{
		public void StartTransaction(string xml, ref string reply)
		{
			throw new System.NotImplementedException("issue 6: class network");
		}
	}
}
