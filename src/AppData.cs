/*
 * A single shared AppData holds the arrow sprites, eight settings slots and the current music
 * number. ClampMin returns the larger of its two arguments, and IsPushSoftLabel always answers
 * false.
 */
using kairo.unity.graphics;
using kairo.unity.util;

namespace main
{
	public class ResCom
	{
		/// <summary>Arrow sprites.</summary>
		public Sprite[] seb = { new Sprite(), new Sprite(), new Sprite() };
	}

	public class SaveData
	{
		/// <summary>Settings; [3] 1 turns linear filtering on.</summary>
		public int[] ints = new int[8];
	}

	public class AppData
	{
		public static readonly AppData Instance = new AppData();
		public ResCom resCom_ = new ResCom();
		public SaveData save_ = new SaveData();

		public static int ClampMin(int a, int b)
		{
			return a > b ? a : b;
		}

		/// <summary>
		/// -1 matches no music number, so the first PlayBgm with any other number is logged.
		/// </summary>
		private int bgm_ = -1;

		public void PlayBgm(int bgm)
		{
			if (bgm != bgm_)
			{
				bgm_ = bgm;
				Log.Info("PlayBgm " + bgm, null);
			}
		}

		public bool IsPushSoftLabel(int index)
		{
			return false;
		}
	}

	public static class GameDefines
	{
		public const string URL_SITE = "http://localhost/";
	}
}
