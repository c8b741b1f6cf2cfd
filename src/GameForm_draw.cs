using kairo.unity.ui;

namespace form
{
	/// <summary>The drawing helpers of the screens and the values they show.</summary>
	public partial class GameForm
	{
		/// <summary>A window of w by h in the middle of the view, with its title.</summary>
		public static void DrawWindow(Graphics g, int w, int h, int style, string title)
		{
			g.SetColor(255, 250, 235);
			g.FillRect((VIEW_W - w) / 2, (VIEW_H - h) / 2, w, h);
			g.SetColor(90, 50, 30);
			g.DrawString(title, VIEW_W / 2, (VIEW_H - h) / 2 + 4, 2);
		}

		public static void DrawBox(Graphics g, int x1, int y1, int x2, int y2)
		{
			g.DrawRect(x1, y1, x2 - x1, y2 - y1);
		}

		/// <summary>The number as text, right-aligned at x; style 3 is kokudaka, with its unit.</summary>
		public static void DrawYen(Graphics g, int x, int y, long value, int unit, int size, int style = 0)
		{
			g.DrawString(value + (style == 3 ? "石" : ""), x, y, 4);
		}

		public static void DrawHuman(Graphics g, int x, int y, int face, int body, int anime, int fire = 0)
		{
			g.DrawImage(imgMain, x, y, face * 16, body * 16, 16, 16);
		}

		public static void DrawFillTouch(Graphics g, int x, int y, int w, int h, int time)
		{
			g.FillRect(x, y, w, h);
		}

		public static void DrawBillSample(Graphics g, int x, int y, int kind)
		{
			g.DrawImage(imgMain, x, y, KentikuZX[kind], KentikuZY[kind], 48, 48);
		}

		/// <summary>The body a resident wears: that of the job.</summary>
		public static int HumanBody(int a)
		{
			return HumanJobIndex[a];
		}

		/// <summary>Research costs of kind k: points 0..3, funds 4, rising with the level.</summary>
		public static int KenkyuCost(int mode, int k, int i)
		{
			return KentikuKenkyu[k][i] * KentikuLevel[k];
		}

		/// <summary>The building cost of kind k: a tenth more for each one already standing.</summary>
		public static int KentikuHiyou_(int k)
		{
			return KentikuKakaku[k] + KentikuKakaku[k] * KaishaPListMax[KentikuPoint[k]] / 10;
		}
	}
}
