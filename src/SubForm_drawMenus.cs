/*
 * Draws the menu overlay for the current GameForm modes: the side menu growing in over
 * MenuTime[0], the bottom bar with 総石高 and ranking, the research banner and points panel, the
 * building picker grid (ModeForm 1), the research list (ModeForm 3) and the system submenu
 * (ModeForm 6). Touch areas are registered while drawing. The picker's List, ListMax and
 * FormPageMax are rebuilt here each frame, and UpdatePicker then indexes them. Most blocks save
 * the graphics origin, set it to 0,0 and restore it afterwards. The side menu pass sets TSubMenuX
 * and TSubMenuY, which the ModeForm 6 block reads later in the same call.
 */
using kairo.unity.ui;


namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Called from Paint for the type-9 form, before DrawWindows.
		/// </summary>
		private void DrawMenus(kairo.unity.ui.Graphics g)
		{

			// a is the loop index, b a scratch value, and c, d the top-left of whichever panel is
			// being drawn; each block reassigns them.
			int a;
			int b;
			int c;
			int d;
			// The clip is cleared and the caller's origin saved so the side menu draws in screen
			// coordinates; the origin is restored once that block ends.
			g.ClearClip();
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			g.SetOrigin(0, 0);
			// Reset every frame, so they stay 0 unless the side menu is open.
			this.TSubMenuX = 0;
			this.TSubMenuY = 0;
			if (GameForm.ModeMenu == 1)
			{
				string[] str2 = new string[]{"建築", "行政", "経済", "情報", "地図", "ｼｽﾃﾑ"};
				// MenuTime[0] counts up to 3, and scaled widths use MenuTime[0] / 3, so the menu
				// grows in over three frames. With bw 130 the full row width is 64 * 130 / 100 =
				// 83, and the first frame draws 83 / 3 = 27.
				GameForm.MenuTime[0]++;
				if (GameForm.MenuTime[0] > 3)
				{
					GameForm.MenuTime[0] = 3;
				}
				c = 6;
				d = 28;
				int bw = 130;
				g.DrawScaledImage(GameForm.imgInterface2, 0, 25, 37, this.view_.GetGameHeight() - 25, 0, 0, 37, 235);
				// Filtering is off while the scaled menu slices are drawn, then set again from
				// save_.ints[3] before the icons and labels.
				this.canvas_.SetLinearFilterEnable(false);
				kairo.unity.surface.GameView.AddTouch(4, 22, kairo.unity.surface.TouchOption.Create(2));
				a = 0;
				while (a < str2.Length)
				{
					// One touch area per row, its id carrying the row index a.
					kairo.unity.surface.GameView.AddTouch(g, 8, c + 1, d + 26 * a, 64 * bw / 100, 27, 786432 | a);
					// The first and last rows take different source slices from imgInterface0, and
					// the selected row reads 25 px lower in the sheet.
					if (a == 0)
					{
						g.DrawScaledImage(GameForm.imgInterface0, c + 1, d + 1 + 26 * a, 64 * bw / 100 * GameForm.MenuTime[0] / 3, 27, 176, 65 + ((a == GameForm.MenuSubY) ? 25 : 0), 64 * GameForm.MenuTime[0] / 3, 24);
					}
					else if (a == str2.Length - 1)
					{
						g.DrawScaledImage(GameForm.imgInterface0, c + 1, d + 1 + 26 * a, 64 * bw / 100 * GameForm.MenuTime[0] / 3, 27, 176, 67 + ((a == GameForm.MenuSubY) ? 25 : 0), 64 * GameForm.MenuTime[0] / 3, 22);
					}
					else
					{
						g.DrawScaledImage(GameForm.imgInterface0, c + 1, d + 1 + 26 * a, 64 * bw / 100 * GameForm.MenuTime[0] / 3, 26, 176, 67 + ((a == GameForm.MenuSubY) ? 25 : 0), 64 * GameForm.MenuTime[0] / 3, 21);
					}
					// A one-pixel separator above every row but the first.
					if (a > 0)
					{
						g.DrawScaledImage(GameForm.imgInterface0, c + 1, d + 26 * a, 64 * bw / 100 * GameForm.MenuTime[0] / 3, 1, 37, 89, 64 * GameForm.MenuTime[0] / 3, 1);
					}
					a++;
				}
				// Right edge of the menu and top of the selected row: with c 6 and row 5 these are
				// 88 and 157.
				this.TSubMenuX = c + 64 * bw / 100 - 1;
				this.TSubMenuY = d + 26 * GameForm.MenuSubY - 1;
				this.canvas_.SetLinearFilterEnable(this.apdat_.save_.ints[3] == 1);
				a = 0;
				while (a < str2.Length)
				{
					// Row icons are 16 px cells taken left to right by row index.
					g.DrawScaledImage(GameForm.imgMain, c + 4 + 3, d + 5 + 26 * a + 1, 16, 16, 16 * a, 54, 16, 16);
					if (GameForm.MenuSubY == a)
					{
						g.SetColor(242, 241, 239);
					}
					else
					{
						g.SetColor(60, 40, 10);
					}
					g.DrawString(this.LF("11,+14,,2"), str2[a], c + 5 + 23 - 18 + 6 + 13 + 10, d - 25 + 42 + 1 + 26 * a - 12 + 3);
					// A marker image is drawn beside a row whose MenuNew entry is 1.
					if (GameForm.MenuNew[a] == 1)
					{
						g.DrawImage(GameForm.imgMain, c + 23 - 18 - 3, d - 25 + 42 + 26 * a - 11, 73, 157, 19, 10);
					}
					a++;
				}
			}
			g.SetOrigin(originX, originY);
			// && binds tighter than ||, so the bar shows when the side menu is open with no form,
			// or when ModeForm is 8, 17 or 19.
			if (GameForm.ModeForm == 0 && GameForm.ModeMenu == 1 || GameForm.ModeForm == 8 || GameForm.ModeForm == 17 || GameForm.ModeForm == 19)
			{
				originX = g.GetOriginX();
				originY = g.GetOriginY();
				g.SetOrigin(0, 0);
				int kh = -1;
				a = 0;
				// kh ends as the last building index with research in progress, or -1 if there is
				// none.
				while (a < GameForm.KentikuMax)
				{
					if (GameForm.KentikuTimeKenkyu[a] > 0)
					{
						kh = a;
					}
					a++;
				}
				if (kh >= 0)
				{
					c = view_.GetGameWidth() - 240 - view_.GetSideSoftWidth() + 240 - 160;
					d = 213 - 154 + 1;
					g.DrawScaledImage(GameForm.imgInterface0, c + 9, d, 151, 20, 0, 26, 240, 20);
					g.DrawImage(GameForm.imgDataIcon, c + 9 + 6, d + 3, 39, 73, 15, 15);
					g.SetColor(30, 30, 30);
					g.DrawString(MyFormBase.LT("<0>研究", MyFormBase.LT(GameForm.KentikuName[kh])), c + 9 + 28, d + 16 - 12 + 1);
					// Progress as a percentage of KentikuMaxKenkyu.
					g.DrawString(GameForm.KentikuTimeKenkyu[kh] * 100 / GameForm.KentikuMaxKenkyu + "%", c + 162 - 10, d + 16 - 12 + 1, 4);
				}
				// The bar spans the game width less both side areas, and ClampMin keeps that at
				// least 240 px; its height grows with MenuTime[0].
				g.DrawScaledImage(GameForm.imgInterface0, view_.GetSideSoftWidth(), view_.GetGameHeight() - 21, global::main.AppData.ClampMin(view_.GetGameWidth(), 240 + view_.GetSideSoftWidth() * 2) - view_.GetSideSoftWidth() * 2, 21 * GameForm.MenuTime[0] / 3, 0, 25, 240, 21 * GameForm.MenuTime[0] / 3);
				g.SetColor(60, 100, 200);
				g.DrawString("総石高", view_.GetSideSoftWidth() + 10, view_.GetGameHeight() - 4 + 1 - 12);
				GameForm.DrawYen(g, view_.GetSideSoftWidth() + 10 + 48 + ((MyFormBase.Jp()) ? 0 : 20), view_.GetGameHeight() - 4 - 10, GameForm.TownKokudaka, 0, 0, 3);
				g.SetColor(60, 100, 200);
				g.DrawString("全国ﾗﾝｷﾝｸﾞ", view_.GetGameWidth() - view_.GetSideSoftWidth() - 100, view_.GetGameHeight() - 4 + 1 - 12);
				// Ranks above 100 show as --.
				if (GameForm.TownRank[0] <= 100)
				{
					g.DrawString(MyFormBase.LT("<0>位", GameForm.TownRank[0]), view_.GetGameWidth() - view_.GetSideSoftWidth() - 10, view_.GetGameHeight() - 4 + 1 - 12, 4);
				}
				else
				{
					g.DrawString(MyFormBase.LT("--位"), view_.GetGameWidth() - view_.GetSideSoftWidth() - 10, view_.GetGameHeight() - 4 + 1 - 12, 4);
				}
				// The four research-point totals appear only when no form is open.
				if (GameForm.ModeForm == 0)
				{
					c = view_.GetGameWidth() - 240 - view_.GetSideSoftWidth() + 78;
					d = view_.GetGameHeight() - 240 + 173;
					g.DrawImage(GameForm.imgInterface0, c, d, 0, 110, 159, 43);
					a = 0;
					while (a < 4)
					{
						// Two-by-two grid: a % 2 picks the column, 78 px apart, and a / 2 the row,
						// 21 px apart.
						g.DrawImage(GameForm.imgDataIcon, c + 6 + 78 * (a % 2), d + 4 + 21 * (a / 2), 16 * a, 17, 16, 15);
						g.SetColor(51, 26, 89);
						g.DrawString(this.LF("11,-1,+1"), GameForm.KenkyuName[a], c + 25 + 78 * (a % 2), d + 17 + 21 * (a / 2) - 12);
						GameForm.DrawYen(g, c + 74 + 78 * (a % 2), d + 17 + 21 * (a / 2) - 10, GameForm.KenkyuPoint[a], 0, 1, 1);
						a++;
					}
				}
				g.SetOrigin(originX, originY);
			}
			if (GameForm.ModeMenu == 1)
			{
				originX = g.GetOriginX();
				originY = g.GetOriginY();
				g.SetOrigin(0, 0);
				c = 8;
				d = 28;
				if (GameForm.ModeForm == 0)
				{
					// The cursor arrow shifts one pixel every six ticks of KeyAnimeT.
					g.DrawImage(GameForm.imgMain, c + 3 + 40 + GameForm.KeyAnimeT / 6 % 2 + 29, d + 8 + 26 * GameForm.MenuSubY, 66, 0, 16, 10);
				}
				g.SetOrigin(originX, originY);
			}
			g.SetColor(0, 255, 0);
			if (GameForm.ModeForm == 1)
			{
				c = 40 + 10;
				d = 24 + 5;
				int cw = 48 + 16;
				int ch = 12 * 4;
				// MenuTime[1] grows the cells the way MenuTime[0] grows the side menu; Open resets
				// it.
				GameForm.MenuTime[1]++;
				if (GameForm.MenuTime[1] > 3)
				{
					GameForm.MenuTime[1] = 3;
				}
				// List is rebuilt from buildings with KentikuEnabled of 3 or more whose
				// KentikuFormX matches the tab FormX.
				GameForm.ListMax = 0;
				a = 0;
				while (a < GameForm.KentikuMax)
				{
					if (GameForm.KentikuEnabled[a] >= 3 && GameForm.KentikuFormX[a] == GameForm.FormX)
					{
						GameForm.List[GameForm.ListMax++] = a;
					}
					a++;
				}
				GameForm.FormPageMax = 0;
				// FormPageMax is the last page, where each page step moves one two-cell row. With
				// nine items it is (9 - 6) / 2 + 1 = 2, and that page shows items 4 to 8 with one
				// empty cell. With eight items it is 1, showing items 2 to 7.
				if (GameForm.ListMax > 6)
				{
					GameForm.FormPageMax = (GameForm.ListMax - 6) / 2 + GameForm.ListMax % 2;
				}
				a = 0;
				while (a < 6)
				{
					int alpha = 180;
					// The cell under the cursor, StatusY * 2 + StatusX, gets a different fill
					// colour; all cells are blended at alpha 180.
					if (a == GameForm.StatusY * 2 + GameForm.StatusX)
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(128, 232, 255));
					}
					else
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(247, 247, 247));
					}
					g.SetRenderMode(1, alpha, 255 - alpha);
					g.FillRect(c + 3 + (cw + 5) * (a % 2), d - 24 + 46 + 1 + (ch + 4) * (a / 2), (cw + 4) * GameForm.MenuTime[1] / 3, (ch + 3) * GameForm.MenuTime[1] / 3);
					g.SetRenderMode(0, 255, 0);
					g.SetColor(172, 177, 25);
					g.DrawRect(c + 2 + (cw + 5) * (a % 2), d - 24 + 46 + (ch + 4) * (a / 2), (cw + 5) * GameForm.MenuTime[1] / 3, (ch + 4) * GameForm.MenuTime[1] / 3);
					g.SetColor(61, 78, 42);
					// The inner border of the bottom row is one pixel taller.
					if (a / 2 < 2)
					{
						g.DrawRect(c + 3 + (cw + 5) * (a % 2), d - 24 + 47 + (ch + 4) * (a / 2), (cw + 3) * GameForm.MenuTime[1] / 3, (ch + 2) * GameForm.MenuTime[1] / 3);
					}
					else
					{
						g.DrawRect(c + 3 + (cw + 5) * (a % 2), d - 24 + 47 + (ch + 4) * (a / 2), (cw + 3) * GameForm.MenuTime[1] / 3, (ch + 3) * GameForm.MenuTime[1] / 3);
					}
					g.SetColor(106, 135, 73);
					g.DrawRect(c + 4 + (cw + 5) * (a % 2), d - 24 + 48 + (ch + 4) * (a / 2), (cw + 1) * GameForm.MenuTime[1] / 3, (ch + 1) * GameForm.MenuTime[1] / 3);
					// A cell draws content only when a list item exists at FormPageNow * 2 + a.
					// Empty cells still get a touch area, but without option 16.
					if (GameForm.ListMax > GameForm.FormPageNow * 2 + a)
					{
						// + binds tighter than |, so the id carries scrollValue_ * 2 + a, the list
						// index of the cell.
						kairo.unity.surface.GameView.AddTouch(g, 11, c + 5 + (cw + 5) * (a % 2) - 1, d - 24 + 49 + (ch + 4) * (a / 2) - 1, cw + 2, ch + 2, 131072 | scrollValue_ * 2 + a, kairo.unity.surface.TouchOption.Create(16).Margin(0, 0, 0, 0));
						g.SetClip(c + 5 + (cw + 5) * (a % 2), d - 24 + 49 + (ch + 4) * (a / 2), cw * GameForm.MenuTime[1] / 3, ch * GameForm.MenuTime[1] / 3);
						// KentikuGraph decides the preview: 0 or more and the first listed
						// negatives go through DrawBillSample. The later listed negatives draw a
						// fixed slice of a road, season or bill image, and anything else draws the
						// building name.
						if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] >= 0 || GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -5 || GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -6 || GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -8 || GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -9 || GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -15)
						{
							// An item whose KentikuPoint is 47 previews the building at
							// KentikuPointIndex[24] plus an overlay image, instead of its own
							// sample.
							if (GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + a]] == 47)
							{
								GameForm.DrawBillSample(g, c + 5 + (cw + 5) * (a % 2) + 2 - GameForm.KentikuZX[GameForm.KentikuPointIndex[24]], d - 24 + 49 + (ch + 4) * (a / 2) + 12 + 8 - GameForm.KentikuZY[GameForm.KentikuPointIndex[24]], GameForm.KentikuPointIndex[24]);
								g.DrawImage(GameForm.imgMain, c + 5 + (cw + 5) * (a % 2) + 8, d - 24 + 49 + (ch + 4) * (a / 2) + 12 + 15 + 3, 0, 70, 43, 21);
							}
							else
							{
								GameForm.DrawBillSample(g, c + 5 + (cw + 5) * (a % 2) + 2 - GameForm.KentikuZX[GameForm.List[GameForm.FormPageNow * 2 + a]], d - 24 + 49 + (ch + 4) * (a / 2) + 12 + 8 - GameForm.KentikuZY[GameForm.List[GameForm.FormPageNow * 2 + a]], GameForm.List[GameForm.FormPageNow * 2 + a]);
							}
						}
						else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -2)
						{
							g.DrawImage(GameForm.imgRoad[0], c + 7 + (cw + 5) * (a % 2), d - 24 + 49 + (ch + 4) * (a / 2) + 48 - 2 - 30, 60, 58, 60, 29);
						}
						else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -3)
						{
							g.DrawImage(GameForm.imgRoad[1], c + 7 + (cw + 5) * (a % 2), d - 24 + 49 + (ch + 4) * (a / 2) + 48 - 2 - 30, 60, 0, 60, 29);
						}
						else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -12)
						{
							g.DrawImage(GameForm.imgSeason, c + 7 + (cw + 5) * (a % 2), d - 24 + 49 + (ch + 4) * (a / 2) + 48 - 2 - GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + a]], GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + a]][0], GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + a]][1], GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + a]], GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + a]]);
						}
						else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -13)
						{
							g.DrawImage(GameForm.imgBill[13], c + 7 + (cw + 5) * (a % 2), d - 24 + 49 + (ch + 4) * (a / 2) + 48 - 2 - GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + a]], GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + a]][0], GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + a]][1], GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + a]], GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + a]]);
						}
						else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -14)
						{
							g.DrawImage(GameForm.imgSeasonB, c + 7 + (cw + 5) * (a % 2), d - 24 + 49 + (ch + 4) * (a / 2) + 48 - 2 - GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + a]], GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + a]][0], GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + a]][1], GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + a]], GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + a]]);
						}
						else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + a]] == -18)
						{
							g.DrawImage(GameForm.imgBill[30], c + 7 + (cw + 5) * (a % 2), d - 24 + 49 + (ch + 4) * (a / 2) + 48 - 2 - 30 - 8, 180, 0, 60, 37);
						}
						else
						{
							g.SetColor(21, 26, 59);
							g.DrawString(GameForm.KentikuName[GameForm.List[GameForm.FormPageNow * 2 + a]], c + 6 + (cw + 5) * (a % 2) + 6, d - 24 + 48 + (ch + 4) * (a / 2) + 30 - 12);
						}
						if (GameForm.KentikuBillMax[GameForm.List[GameForm.FormPageNow * 2 + a]] >= 0)
						{
							// Remaining count: KentikuBillMax less KaishaPListMax for the
							// building's KentikuPoint, shown only when KentikuBillMax is not
							// negative.
							b = GameForm.KentikuBillMax[GameForm.List[GameForm.FormPageNow * 2 + a]] - GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + a]]];
							g.DrawImage(GameForm.imgNum, c + 7 + (cw + 5) * (a % 2) + 59 - 4 - 20, d - 24 + 49 + (ch + 4) * (a / 2) + 5 + 34 - 2, 108, 0, 9, 10);
							GameForm.DrawYen(g, c + 7 + (cw + 5) * (a % 2) + 59, d - 24 + 49 + (ch + 4) * (a / 2) + 5 + 34 - 2, b, 0, 1, 0);
						}
						if (GameForm.KentikuMode[GameForm.List[GameForm.FormPageNow * 2 + a]] >= 2 && GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + a]]] == 0)
						{
							// Blinks by alternating the source x between 0 and 23 every 15 ticks.
							// It appears when KentikuMode is 2 or more and KaishaPListMax for its
							// KentikuPoint is 0.
							g.DrawImage(GameForm.imgMain, c + 6 + (cw + 5) * (a % 2) + 2, d + (ch + 4) * (a / 2) + 26, 0 + 23 * (GameForm.KeyAnimeT / 15 % 2), 10, 23, 12);
						}
						g.ClearClip();
					}
					else
					{
						kairo.unity.surface.GameView.AddTouch(g, 11, c + 5 + (cw + 5) * (a % 2), d - 24 + 49 + (ch + 4) * (a / 2), cw, ch, 131072 | scrollValue_ * 2 + a, kairo.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0));
					}
					a++;
				}
				g.SetColor(62, 83, 42);
				// The outer frame scales with MenuTime[0], not with MenuTime[1] like the cells.
				g.DrawRect(c - 1, d + 22, (cw * 2 + 10 + 9 + 1) * GameForm.MenuTime[0] / 3, ((ch + 4) * 3 + 24 - 22 + 1) * GameForm.MenuTime[0] / 3);
				g.SetColor(172, 177, 25);
				g.DrawRect(c + 1, d + 1 + 1, (cw * 2 + 10 + 8 - 2) * GameForm.MenuTime[0] / 3, ((ch + 4) * 3 + 24 - 2) * GameForm.MenuTime[0] / 3 - 1);
				g.SetColor(175, 139, 30);
				g.DrawRect(c, d + 1, (cw * 2 + 10 + 8) * GameForm.MenuTime[0] / 3, ((ch + 4) * 3 + 24) * GameForm.MenuTime[0] / 3 - 1);
				g.SetColor(133, 103, 22);
				g.FillRect(c, d + 1, 1, ((ch + 4) * 3 + 24 + 1 - 2) * GameForm.MenuTime[0] / 3);
				g.DrawImage(GameForm.imgInterface0, c - 1, d, 0, 65, 149, 23);
				g.DrawImage(GameForm.imgInterface0, c - 1 + 4, d + 2, 52, 67, 44, 19);
				g.DrawImage(GameForm.imgInterface0, c - 1 + 98, d, 50, 65, 51, 23);
				// The highlight slice moves 48 px per tab.
				g.DrawImage(GameForm.imgInterface0, c + 4 + 48 * GameForm.FormX - 1, d + 2, 4, 67, 44, 19);
				a = 0;
				while (a < 3)
				{
					// Tab touch areas are 49 px wide, each id carrying the tab index.
					kairo.unity.surface.GameView.AddTouch(g, 3, c + 1 + 49 * a, d + 1, 49, 20, 327680 | a, kairo.unity.surface.TouchOption.Create().Margin(2, 2, 30, 0));
					a++;
				}
				g.SetColor(61, 40, 10);
				// The selected tab's label is drawn light and the others dark.
				if (GameForm.FormX == 0)
				{
					g.SetColor(242, 241, 239);
				}
				g.DrawString(this.LF("11,,+1"), "環境", c + 13, d - 24 + 41 - 12);
				g.SetColor(61, 40, 10);
				if (GameForm.FormX == 1)
				{
					g.SetColor(242, 241, 239);
				}
				g.DrawString(this.LF("11,,+1"), "生活", c + 13 + 48, d - 24 + 41 - 12);
				g.SetColor(61, 40, 10);
				if (GameForm.FormX == 2)
				{
					g.SetColor(242, 241, 239);
				}
				g.DrawString(this.LF("11,,+1"), "施設", c + 13 + 96, d - 24 + 41 - 12);
				// Left and right arrow touch areas drift outward by loopCounter_ % 20 / 5, that is
				// 0 to 3 px.
				kairo.unity.surface.GameView.AddTouch(g, 18, c - 1 - this.loopCounter_ % 20 / 5, d + 10, this.apdat_.resCom_.seb[0], 3, 16, kairo.unity.surface.TouchOption.Create().Margin(20, 5, 20, 5));
				kairo.unity.surface.GameView.AddTouch(g, 18, c - 1 + 147 + this.loopCounter_ % 20 / 5, d + 10, this.apdat_.resCom_.seb[0], 1, 18, kairo.unity.surface.TouchOption.Create().Margin(5, 20, 20, 5));
				originX = g.GetOriginX();
				originY = g.GetOriginY();
				g.SetOrigin(0, 0);
				// The same bar as the status bar, scaled by MenuTime[1].
				g.DrawScaledImage(GameForm.imgInterface0, view_.GetSideSoftWidth(), view_.GetGameHeight() - 21, global::main.AppData.ClampMin(view_.GetGameWidth(), 240 + view_.GetSideSoftWidth() * 2) - view_.GetSideSoftWidth() * 2, 21 * GameForm.MenuTime[1] / 3, 0, 25, 240, 21 * GameForm.MenuTime[1] / 3);
				g.SetColor(51, 26, 89);
				// Details appear only when the cursor cell holds an item. A KentikuAisyo of 5 or
				// less draws its icon from x 131 + 15 * value and shifts the name right. A
				// positive KentikuHiyou_ adds the cost, right-aligned.
				if (GameForm.ListMax > GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX)
				{
					if (GameForm.KentikuAisyo[GameForm.List[GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX]] <= 5)
					{
						g.DrawString(GameForm.KentikuName[GameForm.List[GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX]], view_.GetSideSoftWidth() + 6 + 21, view_.GetGameHeight() - 17 + 13 - 12);
						g.DrawImage(GameForm.imgMain, view_.GetSideSoftWidth() + 8, view_.GetGameHeight() - 4 - 14 + 1, 131 + 15 * GameForm.KentikuAisyo[GameForm.List[GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX]], 70, 15, 15);
					}
					else
					{
						g.DrawString(GameForm.KentikuName[GameForm.List[GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX]], view_.GetSideSoftWidth() + 8 + 4, view_.GetGameHeight() - 17 + 13 - 12);
					}
					if (GameForm.KentikuHiyou_(GameForm.List[GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX]) > 0)
					{
						g.DrawString(MyFormBase.YEN("両", GameForm.KentikuHiyou_(GameForm.List[GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX])), view_.GetGameWidth() - view_.GetSideSoftWidth() - 8 - 4, view_.GetGameHeight() - 17 + 13 - 12, 4);
					}
				}
				g.SetOrigin(originX, originY);
				g.SetColor(172, 177, 25);
				// Scroll bar beside the grid, its track ch * 3 + 11 = 155 px.
				g.FillRect(c + (cw * 2 + 10 + 3), d - 24 + 46 + 1, 5, ch * 3 + 13);
				g.SetColor(121, 78, 0);
				g.FillRect(c + (cw * 2 + 10 + 3), d - 24 + 46 + 1, 4, ch * 3 + 13);
				g.SetColor(2, 4, 0);
				g.FillRect(c + (cw * 2 + 10 + 3) + 3, d - 24 + 46 + 1, 1, ch * 3 + 13);
				g.SetColor(36, 18, 0);
				g.FillRect(c + (cw * 2 + 10 + 3), d - 24 + 46 + 2, 3, 1);
				g.FillRect(c + (cw * 2 + 10 + 3) + 1, d - 24 + 46 + 2, 1, ch * 3 + 11);
				g.FillRect(c + (cw * 2 + 10 + 3), d - 24 + 46 + 1 + (ch * 3 + 11), 3, 1);
				g.SetColor(150, 71, 0);
				// Thumb length is the track split into FormPageMax + 1 parts, offset by the page.
				// With FormPageMax 2 the thumb is 155 / 3 = 51 px, and page 1 starts 51 px down.
				g.FillRect(c + (cw * 2 + 10 + 3), d - 24 + 46 + 2 + GameForm.FormPageNow * (ch * 3 + 11) / (GameForm.FormPageMax + 1), 3, (ch * 3 + 11) / (GameForm.FormPageMax + 1));
				g.SetColor(211, 86, 0);
				g.FillRect(c + (cw * 2 + 10 + 3) + 1, d - 24 + 46 + 2 + GameForm.FormPageNow * (ch * 3 + 11) / (GameForm.FormPageMax + 1) + 1, 1, (ch * 3 + 11) / (GameForm.FormPageMax + 1) - 2);
				// scrollValue_ and select_ are resynced from the game state whenever the page or
				// the cell differs from the stored selection.
				if (GameForm.StatusY * 2 + GameForm.StatusX != select_ - scrollValue_ * 2 || GameForm.FormPageNow != scrollValue_)
				{
					scrollValue_ = GameForm.FormPageNow;
					select_ = GameForm.StatusY * 2 + scrollValue_ * 2 + GameForm.StatusX;
				}
				// The touch option passes FormPageMax + 3, the total number of two-cell rows once
				// the list overflows, and 3 visible rows.
				kairo.unity.surface.GameView.AddTouch(g, 14, c + (cw * 2 + 10 + 3), d - 24 + 46 + 1, 5, ch * 3 + 13, 262144, kairo.unity.surface.TouchOption.Create(new int[]{GameForm.FormPageMax + 3, 3, 131072}).Flag(2));
				if (GameForm.FormY == 0)
				{
					// The cursor arrow points at the selected tab when FormY is 0, otherwise at
					// the selected cell; it wobbles over three positions with KeyAnimeT / 5 % 3.
					g.DrawImage(GameForm.imgMain, c + 2 + 40 + 45 * GameForm.FormX + GameForm.KeyAnimeT / 5 % 3, d - 24 + 20 + 12, 66, 0, 16, 10);
				}
				else
				{
					g.DrawImage(GameForm.imgMain, c - 64 + 122 + 65 * GameForm.StatusX + GameForm.KeyAnimeT / 5 % 3, d - 24 + 80 + (ch + 4) * GameForm.StatusY, 66, 0, 16, 10);
				}
			}
			if (GameForm.ModeForm == 3)
			{
				// The window title shows page FormX + 1 of 2.
				GameForm.DrawWindow(g, 220, 170, 11, MyFormBase.LT("めやす箱") + " " + (GameForm.FormX + 1) + "/2");
				GameForm.DrawBox(g, 17, 85, 219, 195);
				// Left and right arrows bob with KeyAnimeT.
				kairo.unity.surface.GameView.AddTouch(g, 1, 24 - GameForm.KeyAnimeT / 4 % 3, 53, this.apdat_.resCom_.seb[0], 3, 16);
				kairo.unity.surface.GameView.AddTouch(g, 1, 214 + GameForm.KeyAnimeT / 4 % 3, 53, this.apdat_.resCom_.seb[0], 1, 18);
				// As in the picker, but one item per row: scrollValue_ follows FormY and select_
				// the absolute row.
				if (GameForm.StatusY != select_ - scrollValue_ || GameForm.FormY != scrollValue_)
				{
					scrollValue_ = GameForm.FormY;
					select_ = GameForm.StatusY + scrollValue_;
				}
				// The scroll touch passes ListMax total rows with 6 visible.
				kairo.unity.surface.GameView.AddTouch(g, 12, 220, 86, 3, 107, 262144, kairo.unity.surface.TouchOption.Create(new int[]{GameForm.ListMax, 6, 131072}).Flag(4));
				g.SetColor(90, 50, 30);
				if (GameForm.FormX == 0)
				{
					g.DrawString(this.LF("11,-2,+1"), "研究できる建物", 28, 70);
					g.DrawString(this.LF("11,-2,+1"), "費用", 212, 70, 4);
				}
				else
				{
					g.DrawString(this.LF("11,-2,+1"), "必要ﾎﾟｲﾝﾄ", 28, 70);
					a = 0;
					while (a < 4)
					{
						g.DrawImage(GameForm.imgDataIcon, 110 + a * 28, 69, 16 * a, 17, 16, 15);
						a++;
					}
				}
				// KenkyuNoTime counts down one per frame while the refusal message shows, and b
				// slides the message up into the clip band. At 40, b is 15; at 38 it is 5; from 37
				// down it stays 0.
				if (GameForm.KenkyuNoTime > 0)
				{
					GameForm.KenkyuNoTime--;
					g.SetColor(255, 30, 30);
					g.SetClip(0, 196, 240, 15);
					b = 15 - (40 - GameForm.KenkyuNoTime) * 5;
					if (b < 0)
					{
						b = 0;
					}
					if (GameForm.KentikuTimeKenkyu[GameForm.List[GameForm.FormY + GameForm.StatusY]] > 0)
					{
						g.SetColor(30, 30, 255);
						g.DrawString("現在研究を進めています", 120, 210 + b - 12, 2);
					}
					else if (GameForm.KenkyuNoIndex < 4)
					{
						g.DrawString(MyFormBase.LT("<0>ポイントが足りません", GameForm.KenkyuName[GameForm.KenkyuNoIndex]), 112, 210 + b - 12, 2);
					}
					else if (GameForm.KenkyuNoIndex == 4)
					{
						g.DrawString("研究資金が足りません", 112, 210 + b - 12, 2);
					}
					else if (GameForm.KenkyuNoIndex == 5)
					{
						g.DrawString("既に研究中です", 112, 210 + b - 12, 2);
					}
					g.ClearClip();
					g.DrawImage(GameForm.imgDataIcon, 192, 186, 0, 59, 15, 27);
				}
				else if (GameForm.FormX == 0)
				{
					if (GameForm.FormY + GameForm.StatusY < GameForm.ListMax)
					{
						// The funds test runs before the point tests, so a point shortage replaces
						// it, and the last short point type is the one kept.
						int noCostIndex = -1;
						if (GameForm.Shikin < GameForm.KenkyuCost(0, GameForm.List[GameForm.FormY + GameForm.StatusY], 4))
						{
							noCostIndex = 4;
						}
						b = 0;
						while (b < 4)
						{
							if (GameForm.KenkyuPoint[b] < GameForm.KenkyuCost(0, GameForm.List[GameForm.FormY + GameForm.StatusY], b))
							{
								noCostIndex = b;
							}
							b++;
						}
						if (GameForm.KentikuTimeKenkyu[GameForm.List[GameForm.FormY + GameForm.StatusY]] > 0)
						{
							g.SetColor(30, 30, 255);
							g.DrawString("現在研究を進めています", 120, 198, 2);
						}
						else if (noCostIndex >= 0 && noCostIndex <= 3)
						{
							g.SetColor(255, 30, 30);
							g.DrawString("研究ポイントが不足", 120, 198, 2);
						}
						else if (noCostIndex == 4)
						{
							g.SetColor(255, 30, 30);
							g.DrawString("研究資金が足りません", 120, 198, 2);
						}
						else
						{
							g.SetColor(30, 30, 30);
							g.DrawString("決定で研究します", 120, 198, 2);
						}
					}
				}
				else
				{
					g.DrawString(this.LF("11,-2,+1"), "所有ﾎﾟｲﾝﾄ", 28, 198);
					b = 0;
					while (b < 4)
					{
						GameForm.DrawYen(g, 128 + b * 28 - 2, 199, GameForm.KenkyuPoint[b], 0, 1);
						b++;
					}
				}
				g.SetColor(255, 177, 159);
				// Highlight bar and arrow sit at visible row StatusY, 16 px per row.
				g.FillRect(24, 106 + 16 * GameForm.StatusY - 13, 189, 14);
				g.DrawImage(GameForm.imgMain, 213 - GameForm.KeyAnimeT / 5 % 3, 106 + 16 * GameForm.StatusY - 13 + 2, 66, 0, 16, 10);
				a = 0;
				while (a < 6)
				{
					// Only rows with a list item get text and a touch area; the touch id carries
					// scrollValue_ + a, the absolute row.
					if (GameForm.FormY + a < GameForm.ListMax)
					{
						kairo.unity.surface.GameView.AddTouch(g, 11, 24, 106 + 16 * a - 13 - 1, 189, 16, 131072 | scrollValue_ + a, kairo.unity.surface.TouchOption.Create().Margin(20, 20, 0, 0));
						int noCostIndex = -1;
						b = 0;
						while (b < 4)
						{
							if (GameForm.KenkyuPoint[b] < GameForm.KenkyuCost(0, GameForm.List[GameForm.FormY + a], b))
							{
								noCostIndex = b;
							}
							b++;
						}
						if (GameForm.Shikin < GameForm.KenkyuCost(0, GameForm.List[GameForm.FormY + a], 4))
						{
							noCostIndex = 4;
						}
						// Name colour is blue while researching, dark when every cost is met, and
						// red when any cost is not.
						if (GameForm.KentikuTimeKenkyu[GameForm.List[GameForm.FormY + a]] > 0)
						{
							g.SetColor(30, 30, 255);
						}
						else if (noCostIndex < 0)
						{
							g.SetColor(30, 30, 30);
						}
						else
						{
							g.SetColor(255, 30, 30);
						}
						g.DrawString(this.LF("11,-2,+1"), GameForm.KentikuName[GameForm.List[GameForm.FormY + a]], 28, 106 + 16 * a - 12);
						// Page 0 shows the level and either progress or the money cost; page 1
						// shows the four point costs.
						if (GameForm.FormX == 0)
						{
							if (GameForm.KentikuTimeKenkyu[GameForm.List[GameForm.FormY + a]] > 0)
							{
								g.SetColor(30, 30, 255);
							}
							else
							{
								g.SetColor(30, 30, 30);
							}
							g.DrawString(this.LF("11,,+1"), MyFormBase.LT("Lv.<0>", GameForm.KentikuLevel[GameForm.List[GameForm.FormY + a]]), 120, 106 + 16 * a - 12);
							if (GameForm.KentikuTimeKenkyu[GameForm.List[GameForm.FormY + a]] > 0)
							{
								g.SetColor(30, 30, 255);
								g.DrawString(this.LF("11,,+1"), MyFormBase.LT("研究中 <0>%", GameForm.KentikuTimeKenkyu[GameForm.List[GameForm.FormY + a]] * 100 / GameForm.KentikuMaxKenkyu), 210, 106 + 16 * a - 12, 4);
							}
							else
							{
								g.SetColor(30, 30, 30);
								g.DrawString(this.LF("11,,+1"), MyFormBase.YEN("両", GameForm.KenkyuCost(0, GameForm.List[GameForm.FormY + a], 4)), 210, 106 + 16 * a - 12, 4);
							}
						}
						else
						{
							b = 0;
							while (b < 4)
							{
								// Zero costs are skipped; a cost above the held points is drawn
								// with DrawYen's last argument 2.
								if (GameForm.KenkyuCost(0, GameForm.List[GameForm.FormY + a], b) > 0)
								{
									if (GameForm.KenkyuPoint[b] >= GameForm.KenkyuCost(0, GameForm.List[GameForm.FormY + a], b))
									{
										GameForm.DrawYen(g, 128 + b * 28 - 2, 106 + 16 * a - 11, GameForm.KenkyuCost(0, GameForm.List[GameForm.FormY + a], b), 0, 1);
									}
									else
									{
										GameForm.DrawYen(g, 128 + b * 28 - 2, 106 + 16 * a - 11, GameForm.KenkyuCost(0, GameForm.List[GameForm.FormY + a], b), 0, 1, 2);
									}
								}
								b++;
							}
						}
					}
					a++;
				}
			}
			if (GameForm.ModeForm == 6)
			{
				string[] str3 = new string[]{"セーブ", "設定変更", "遊び方", "ハイスコア", "ｹﾞｰﾑ終了"};
				// The five-row submenu needs 3 + 5 * 26 = 133 px, and if that runs past the screen
				// bottom it is moved up. On a screen 240 high, a TSubMenuY of 157 becomes 107.
				if (this.TSubMenuY + (3 + ((str3.Length) * 26)) > this.view_.GetGameHeight())
				{
					this.TSubMenuY = this.view_.GetGameHeight() - (3 + ((str3.Length) * 26));
				}
				this.DrawMenu(g, str3, this.TSubMenuX, this.TSubMenuY, GameForm.StatusY);
			}
		}
	}
}
