using System;
using kairo.unity.ui;

namespace form
{
	public partial class GameForm
	{
		public static void DrawWindow(Graphics g, int w, int h, int style, string title) { throw new NotImplementedException("issue 4: every screen draws"); }
		public static void DrawBox(Graphics g, int x1, int y1, int x2, int y2) { throw new NotImplementedException("issue 4: every screen draws"); }
		public static void DrawYen(Graphics g, int x, int y, long value, int unit, int size, int style = 0) { throw new NotImplementedException("issue 4: every screen draws"); }
		public static void DrawHuman(Graphics g, int x, int y, int face, int body, int anime, int fire = 0) { throw new NotImplementedException("issue 4: every screen draws"); }
		public static void DrawFillTouch(Graphics g, int x, int y, int w, int h, int time) { throw new NotImplementedException("issue 4: every screen draws"); }
		public static void DrawBillSample(Graphics g, int x, int y, int kind) { throw new NotImplementedException("issue 4: every screen draws"); }
		public static int HumanBody(int a) { throw new NotImplementedException("issue 4: every screen draws"); }
		public static int KenkyuCost(int mode, int k, int i) { throw new NotImplementedException("issue 4: every screen draws"); }
		public static int KentikuHiyou_(int k) { throw new NotImplementedException("issue 4: every screen draws"); }
		public static void SoftKeyChange() { throw new NotImplementedException("issue 5: keys move through the menus"); }
	}
}
