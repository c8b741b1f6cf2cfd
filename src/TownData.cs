/*
 * Load fills GameForm's static fields with a fixed starting town: names and counters, then
 * building kinds, a cross of roads, buildings, residents, one running tour and the first kokudaka.
 * The order matters. Bill reads the name, capacity and point that Kind set. Human sends each
 * resident to a home building that Bill placed earlier.
 */
namespace form
{
	/// <summary>
	/// The new town's data: building kinds, a 24 by 24 map with roads, the buildings standing on
	/// it, the residents in their homes, names, funds and the lines of the events.
	/// </summary>
	public static class TownData
	{
		public static void Load()
		{
			GameForm.MapMaxX = 24;
			GameForm.MapMaxY = 24;
			GameForm.TownName = "松風";
			GameForm.TownStar = 1;
			GameForm.TownRank[0] = 999;
			GameForm.TownBaseKokudaka = 100;
			GameForm.Shikin = 1000;
			GameForm.StarName = new[] { "村", "町", "城下町", "大城下町", "都" };
			GameForm.MapFieldName = new[] { "海辺", "山里", "平野", "川沿い" };
			GameForm.JobName = new[] { "町人", "商人", "職人", "侍", "忍" };
			GameForm.ParaName = new[] { "体力", "食欲", "好奇心", "遊び心" };
			GameForm.KenkyuName = new[] { "知恵", "技", "美", "人望" };
			GameForm.SlotName = new[] { "記録1", "記録2", "記録3" };
			GameForm.KenkyuPoint = new[] { 10, 10, 10, 10 };
			GameForm.EventLine[10] = "旅行が終わりました。楽しかったなあ";
			GameForm.EventLine[12] = "お金がなくて何も買えないよ…";
			GameForm.scale_ = 100;
			GameForm.UseLevel = 3;
			GameForm.MoveCamera(12 * 600 + 300, 12 * 600 + 300);
			// The camera centres on cell (12,12), world point 7500,7500, and the pointer sits
			// mid-view at PointerX 0, PointerY 375. PointerCellX and PointerCellY turn these into
			// 7500/600 = 12 each: the road crossing.
			GameForm.PointerX = GameForm.CameraX + GameForm.VIEW_W / 2;
			GameForm.PointerY = GameForm.CameraY + GameForm.VIEW_H / 2;

			//   name, mode, point, tab, graph (-2, -3 roads; -1 no sprite: the name shows), unlocked, limit, price min, max, capacity, cost, kokudaka, research costs (4 points, funds)
			Kind("道", 0, 40, 0, -2, 3, -1, 0, 0, 0, 10, 0, 0, 0, 0, 0, 0);
			Kind("石畳", 0, 140, 0, -3, 3, -1, 0, 0, 0, 30, 0, 0, 0, 0, 0, 0);
			Kind("松", 0, 30, 0, -1, 3, -1, 0, 0, 0, 20, 2, 0, 0, 0, 0, 0);
			Kind("漁村の家", 1, 38, 1, -1, 3, 20, 0, 0, 0, 50, 5, 0, 0, 0, 0, 0);
			Kind("町家", 1, 24, 1, -1, 3, 20, 0, 0, 0, 100, 10, 0, 0, 0, 0, 0);
			Kind("豪商の家", 1, 99, 1, -1, 1, 20, 0, 0, 0, 200, 20, 0, 0, 0, 0, 0);
			Kind("屋敷", 1, 100, 1, -1, 1, 20, 0, 0, 0, 300, 30, 0, 0, 0, 0, 0);
			Kind("長屋", 1, 75, 1, -1, 1, 20, 0, 0, 0, 400, 40, 0, 0, 0, 0, 0);
			Kind("大長屋", 1, 77, 1, -1, 1, 20, 0, 0, 0, 500, 60, 0, 0, 0, 0, 0);
			Kind("呉服屋", 2, 2, 1, -1, 3, 5, 5, 9, 2, 120, 8, 5, 0, 3, 0, 100);
			Kind("八百屋", 2, 3, 1, -1, 3, 5, 3, 6, 2, 80, 6, 3, 2, 0, 0, 60);
			Kind("茶屋", 2, 4, 1, -1, 3, 5, 2, 4, 3, 60, 4, 0, 0, 2, 3, 50);
			Kind("屋台", 4, 5, 1, -1, 3, 5, 2, 3, 0, 40, 3, 1, 0, 0, 1, 30);
			Kind("蕎麦屋", 6, 6, 1, -1, 3, 5, 3, 5, 2, 70, 5, 2, 2, 0, 0, 50);
			Kind("寿司屋", 7, 7, 1, -1, 3, 5, 4, 8, 2, 110, 7, 0, 4, 0, 2, 90);
			Kind("広場", 10, 10, 2, -1, 3, 3, 0, 0, 0, 60, 3, 0, 0, 0, 0, 0);
			Kind("関所", 0, 21, 2, -1, 3, 2, 0, 0, 0, 90, 5, 0, 0, 0, 0, 0);
			Kind("城", 9, 26, 2, -1, 3, 1, 0, 0, 0, 500, 100, 0, 0, 0, 0, 0);

			// Row 12 and column 12, from cell 3 to 20, become road (MapIndex 1), the only cells
			// SerchRoad walks through. Every building below sits next to one of these cells.
			for (int i = 3; i <= 20; i++)
			{
				GameForm.MapIndex[i][12] = 1;
				GameForm.MapIndex[12][i] = 1;
			}
			Bill(3, 10, 11);
			Bill(3, 10, 13);
			Bill(4, 14, 11);
			Bill(4, 14, 13);
			Bill(9, 11, 9);
			Bill(10, 13, 9);
			Bill(12, 11, 15);
			Bill(13, 13, 15);
			Bill(14, 8, 11);
			Bill(15, 16, 11);
			Bill(16, 21, 12);
			Bill(17, 12, 2);

			//    name, home, job, job level, savings, stamina, appetite, curiosity, play
			Human("与作", 0, 0, 1, 20, 50, 30, 20, 20);
			// A home is a building number in Bill call order. 0 and 1 are kind 3 at (10,11) and
			// (10,13); 2 and 3 are kind 4 at (14,11) and (14,13).
			Human("お鶴", 2, 1, 1, 30, 40, 30, 30, 30);
			Human("権兵衛", 1, 2, 2, 30, 60, 45, 10, 10);
			Human("お松", 3, 1, 3, 40, 50, 20, 40, 40);
			Human("吉兵衛", 2, 0, 1, 40, 50, 30, 30, 30);
			Human("お菊", 2, 0, 1, 20, 40, 30, 30, 30);

			// -1 marks an empty tour slot, which AddEvent skips when event 10 breaks a tour up.
			for (int g = 0; g < GameForm.GyoretuHuman.Length; g++)
			{
				System.Array.Fill(GameForm.GyoretuHuman[g], (short)-1);
			}
			// A tour of two begun on the first day: 吉兵衛 leads, お菊 walks his trail.
			GameForm.GyoretuHuman[0][0] = 4;
			GameForm.GyoretuHuman[0][1] = 5;
			GameForm.HumanGyoretu[4] = GameForm.HumanGyoretu[5] = 0;
			GameForm.RyokoZyuminMax[0] = 2;
			GameForm.CallTownKokudaka();
		}

		private static void Kind(string name, int mode, int point, int tab, int graph, int unlocked, int limit, int priceMin, int priceMax, int capacity, int cost, int kokudaka, params int[] research)
		{
			// Kinds are numbered in call order, so the Bill calls below use these numbers: 道 is 0
			// and 城 is 17.
			int k = GameForm.KentikuMax++;
			GameForm.KentikuName[k] = name;
			GameForm.KentikuMode[k] = mode;
			GameForm.KentikuPoint[k] = (short)point;
			GameForm.KentikuFormX[k] = (sbyte)tab;
			GameForm.KentikuGraph[k] = graph;
			GameForm.KentikuEnabled[k] = (sbyte)unlocked;
			GameForm.KentikuBillMax[k] = limit;
			GameForm.KentikuHanbai[k][0] = (short)priceMin;
			GameForm.KentikuHanbai[k][1] = (short)priceMax;
			GameForm.KentikuInMax[k] = (short)capacity;
			GameForm.KentikuKakaku[k] = cost;
			GameForm.KentikuIzihi[k] = cost / 20;
			GameForm.KentikuKokudaka[k] = kokudaka;
			GameForm.KentikuLevel[k] = 1;
			GameForm.KentikuAisyo[k] = mode == 2 ? 1 : 9;
			GameForm.KentikuLook[k] = (sbyte)(mode == 2 ? 1 : 0);
			// Up to five research values: points 0..3, then funds at 4, as KenkyuCost reads them.
			// For 呉服屋 these are 5, 0, 3, 0 and 100.
			for (int i = 0; i < research.Length; i++)
			{
				GameForm.KentikuKenkyu[k][i] = (short)research[i];
			}
			GameForm.KentikuPointIndex[point] = (short)k;
		}

		/// <summary>A building of kind k on cell (x, y); also what building on the map does.</summary>
		public static int Bill(int k, int x, int y)
		{
			// Buildings are numbered in call order. Each one's object index comes after the HMAX
			// resident objects, matching the HMAX + BMAX size of the ObjecFuki arrays.
			int b = GameForm.BillMax++;
			GameForm.BillEnabled[b] = 1;
			GameForm.BillPointX[b] = (short)x;
			GameForm.BillPointY[b] = (short)y;
			GameForm.BillName[b] = GameForm.KentikuName[k] + (b + 1);
			GameForm.BillObjec[b] = (short)(GameForm.HMAX + b);
			// MapIndex 3 marks a building cell, which SerchRoad enters only as a goal. MapData
			// points back to the building.
			GameForm.MapIndex[x][y] = 3;
			GameForm.MapData[x][y] = (short)b;
			GameForm.BillKentiku[b] = (short)k;
			GameForm.BillInMax[b] = GameForm.KentikuInMax[k];
			// Appending to the point's list raises KaishaPListMax, which KentikuHiyou_ and Build's
			// limit check read. With two 町家 standing, a third costs 100 + 100*2/10 = 120.
			GameForm.KaishaPList[GameForm.KentikuPoint[k]][GameForm.KaishaPListMax[GameForm.KentikuPoint[k]]++] = b;
			return b;
		}

		private static void Human(string name, int home, int job, int jobLevel, int savings, params int[] para)
		{
			int a = GameForm.HumanMax++;
			GameForm.HumanEnabled[a] = 1;
			GameForm.HumanZyumin[a] = (short)a;
			GameForm.HumanObjec[a] = (short)a;
			GameForm.ZyuminName[a] = name;
			GameForm.HumanHome[a] = (short)home;
			GameForm.HumanJobIndex[a] = (sbyte)job;
			GameForm.ZyuminJobLevel[a][job] = (sbyte)jobLevel;
			GameForm.HumanChokin[a] = savings;
			for (int i = 0; i < para.Length; i++)
			{
				GameForm.ZyuminPara[a][i] = (short)para[i];
			}
			GameForm.HumanFace[a] = a;
			GameForm.HumanGyoretu[a] = -1;
			GameForm.HumanGoMeet[a] = -1;
			GameForm.HumanNextBill[a] = -1;
			// This puts the resident at the centre of the home cell. Home 0 at (10,11) gives 6300,
			// 6900.
			GameForm.BackToHome(a);
		}
	}
}
