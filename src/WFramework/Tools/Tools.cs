/*
 * Holds the shared mode id string, which RankUI uses as its default board.
 */
using WFramework.Managers;

namespace WFramework.Tools
{
    public class Tools
	{
		/// <summary>
		/// 模式id
		/// </summary>
		public static string mode_id = "swjm";
		public Tools()
		{
		}
	}
}
