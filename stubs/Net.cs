// Stand-in for the ranking server's client (kairo.unity.net). No ranking server exists here: it
// always answers that there is no connection.
using kairo.unity.util;

namespace kairo.unity.net
{
	public static class Ranking
	{
		/// <summary>Sends a town's score; true when the server took it.</summary>
		public static bool Send(string name, long score)
		{
			Log.Info("Ranking: no connection", null);
			return false;
		}
	}
}
