/*
 * Draws whichever modal overlay GameForm.ModeForm selects: 12 for the list pages, 13 for the
 * domain summary and its details, 14 for a typed-out conversation, 15 for a message box with an OK
 * or yes/no choice, 16 for a full-view minimap with a legend panel, and 17 and 19 for small menus
 * handed to DrawMenu. It reads the shared static state in GameForm and registers touch areas
 * through GameView.AddTouch, whose values carry a code in the high bits and a row or choice in the
 * low bits. A few pieces of state change while drawing: scrollValue_ and select_ follow FormY and
 * StatusY, KaiwaTime advances each call, and miniMap is created on first use.
 */
using java.lang;
using kairo.unity.ui;
using kairo.unity.surface;
using static form.GameForm;

namespace form
{
	/// <summary>領地 / モーダルフォーム</summary>
	public partial class SubForm : MyFormBase
	{
		// ======================================================
		// DrawWindows — 領地表示とモーダルフォーム
		// ======================================================
		private void DrawWindows(Graphics g)
		{
			// Used only in mode 16, to place the icons on either side of the town label.
			var font        = g.GetFont();

			int t, t2;
			string townLabel;
			if (GameForm.ModeForm == 12)
			{
				int UseWindow = 0;
				// リスト画面
				if (GameForm.FormPageNow == 0)
				{
					// Only pages 0 and 1 have two column sets toggled by FormX, shown as FormX+1
					// of 2, so only they set UseWindow and get the left and right touch arrows.
					UseWindow = 1;
					GameForm.DrawWindow(g, 220, 170, 11, LT("住民一覧")+" "+(GameForm.FormX+1)+"/2");
				}
				else if (GameForm.FormPageNow == 1)
				{
					UseWindow = 1;
					GameForm.DrawWindow(g, 220, 170, 11, LT("建物の種類")+" "+(GameForm.FormX+1)+"/2");
				}
				else if (GameForm.FormPageNow == 2)
				{
					GameForm.DrawWindow(g, 220, 170, 11, LT("<0>一覧",LT(GameForm.KentikuName[GameForm.KentikuIndex])));
				}
				else if (GameForm.FormPageNow == 3)
				{
					GameForm.DrawWindow(g, 220, 170, 11, "住民の石高トップ10");
				}
				else if (GameForm.FormPageNow == 4)
				{
					GameForm.DrawWindow(g, 220, 170, 11, "お店の石高トップ10");
				}
				// KeyAnimeT / 4 % 3 cycles 0, 1, 2; it is subtracted on the left arrow and added
				// on the right, so both arrows nudge outward.
				if (UseWindow==1){
					//左右タッチ
					GameView.AddTouch(g,1,24-GameForm.KeyAnimeT/4%3,53,apdat_.resCom_.seb[0],3,16) ;
					GameView.AddTouch(g,1,214+GameForm.KeyAnimeT/4%3,53,apdat_.resCom_.seb[0],1,18) ;
				}
				GameForm.DrawBox(g, 17, 85, 219, 195);
				// On every page FormY is the first visible row and StatusY the cursor row within
				// the six shown; scrollValue_ and select_ are reset from them whenever they drift,
				// so FormY 4 with StatusY 2 gives select_ 6. The scroll bar then gets Flag(4) only
				// when ListMax exceeds the six visible rows.
				if (GameForm.FormPageNow == 0)
				{
					if (GameForm.StatusY!=select_-scrollValue_||GameForm.FormY!=scrollValue_)
					{
						scrollValue_ = GameForm.FormY;
						select_ = GameForm.StatusY + scrollValue_;
					}
					//スクロールバー
					if (GameForm.ListMax>6){GameView.AddTouch(g,12,220,86,3,107,0x40000,TouchOption.Create(new int[]{GameForm.ListMax,6,2*65536}).Flag(4));}
					else {GameView.AddTouch(g,12,220,86,3,107,0x40000,TouchOption.Create(new int[]{GameForm.ListMax,6,2*65536}));}
					// Column set 0 shows count, purse and total for each resident; column set 1
					// shows job, job level and the four parameters.
					if (GameForm.FormX == 0)
					{
						g.SetColor(60, 100, 200);
						g.DrawString("合計", 28, 70);
						g.SetColor(30, 30, 30);
						g.DrawString(LT("<0>人", GameForm.ListMax), 82, 70,4);
						g.SetColor(60, 100, 200);
						g.DrawString(LF("11,+8,+1"),"財布", 139-(Jp()?0:6), 70);
						g.DrawString("石高", 212, 70, 4);
						g.DrawImage(GameForm.imgDataIcon, 122, 70,39,59,14,13);
						g.SetColor(60, 100, 200);
						// The hint appears only while the cursor sits on a real row: with 5 rows,
						// FormY 0 and StatusY 5, the test 5 < 5 fails and nothing is drawn.
						if (GameForm.FormY + GameForm.StatusY < GameForm.ListMax){g.DrawString("決定で住宅に移動", 120, 198,2);}
				 	}
					else if (GameForm.FormX == 1)
					{
						g.SetColor(60, 100, 200);
						g.DrawString("職業", 48, 70);
						// Headers run right to left, 28 pixels apart: t = 0 puts ParaName[3] at x
						// 212 and t = 3 puts ParaName[0] at x 128, matching the value columns
						// below.
						for (t = 0; t < 4; t++)
						{
							g.DrawString(GameForm.ParaName[3 - t], 212 - 28 * t, 70, 4);
						}
						g.DrawImage(GameForm.imgMain, 79, 71, 77, 10, 16, 10);
						if (GameForm.FormY + GameForm.StatusY < GameForm.ListMax)
						{
							// While row 26 of KaishaPList is empty, a different prompt replaces
							// the confirm hint.
							if (GameForm.KaishaPListMax[26]==0)
							{
								g.SetColor(60, 100, 200);
								g.DrawString("お城があると転職できます", 120, 198,2);
							}
							else
							{
								g.SetColor(30, 30, 30);
								g.DrawString("決定で転職します", 120, 198,2);
							}
						}
					}
				}
				else if (GameForm.FormPageNow == 1)
				{
					// Pages 1 to 4 repeat the same cursor and scroll sync as page 0.
					if (GameForm.StatusY!=select_-scrollValue_||GameForm.FormY!=scrollValue_)
					{
						scrollValue_ = GameForm.FormY;
						select_ = GameForm.StatusY + scrollValue_;
					}
					//スクロールバー
					if (GameForm.ListMax>6){GameView.AddTouch(g,12,220,86,3,107,0x40000,TouchOption.Create(new int[]{GameForm.ListMax,6,2*65536}).Flag(4));}
					else {GameView.AddTouch(g,12,220,86,3,107,0x40000,TouchOption.Create(new int[]{GameForm.ListMax,6,2*65536}));}
					g.SetColor(60, 100, 200);
					g.DrawString("建物", 28, 70);
					g.DrawString("合計", 28, 198);
					g.SetColor(30, 30, 30);
					// The footer total is the number of kinds listed, ListMax.
					g.DrawString(LF(",+6"),LT("<0>種類",GameForm.ListMax), 58, 198);
					if (GameForm.FormX == 0)
					{
						//施設
						g.SetColor(60, 100, 200);
						g.DrawString("配置", 146, 70,4);
						g.DrawString("利益/年", 212, 70,4);
						// Sums BillRieki over every building under every listed kind: a kind whose
						// KaishaPList row holds buildings with profits 100 and -150 adds -50.
						int RiekiSum = 0;
						for (var cnt1 = 0; cnt1 < GameForm.ListMax; cnt1++){
							for(var cnt2=0;cnt2<GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[cnt1]]];cnt2++)
								{RiekiSum += GameForm.BillRieki[GameForm.KaishaPList[GameForm.KentikuPoint[GameForm.List[cnt1]]][cnt2]];}
						}
						// A negative overall total is drawn in red.
						if (RiekiSum < 0){
							g.SetColor(255, 30, 30);
						} 
						else {
							g.SetColor(30, 30, 30);
						}
						g.DrawString(YEN("両",RiekiSum), 208, 198,4);
					}
					else
					{
						//施設
						g.SetColor(60, 100, 200);
						g.DrawString("維持費/月", 212, 70,4);
						// Maintenance total is each kind's KentikuIzihi times its building count:
						// 30 per building with 3 buildings adds 90.
						int KentikuIzih = 0;
						for (var cnt1 = 0; cnt1 < GameForm.ListMax; cnt1++){
							KentikuIzih+=GameForm.KentikuIzihi[GameForm.List[cnt1]]*GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[cnt1]]];
						}
						g.SetColor(30, 30, 30);
						g.DrawString(YEN("両",KentikuIzih), 208, 198,4);
					}
				}
				else if (GameForm.FormPageNow == 2)
				{
					if (GameForm.StatusY!=select_-scrollValue_||GameForm.FormY!=scrollValue_)
					{
						scrollValue_ = GameForm.FormY;
						select_ = GameForm.StatusY + scrollValue_;
					}
					//スクロールバー
					if (GameForm.ListMax>6){GameView.AddTouch(g,12,220,86,3,107,0x40000,TouchOption.Create(new int[]{GameForm.ListMax,6,2*65536}).Flag(4));}
					else {GameView.AddTouch(g,12,220,86,3,107,0x40000,TouchOption.Create(new int[]{GameForm.ListMax,6,2*65536}));}
					//施設
					g.SetColor(60, 100, 200);
					g.DrawString("名前", 28, 70);
					g.DrawString("利益/年", 212, 70,4);
					g.DrawString("石高", 146, 70,4);
					if (GameForm.FormY + GameForm.StatusY < GameForm.ListMax){g.DrawString("決定で建物に移動します", 120, 198,2);}
				}
				else if (GameForm.FormPageNow == 3)
				{
					if (GameForm.StatusY!=select_-scrollValue_||GameForm.FormY!=scrollValue_)
					{
						scrollValue_ = GameForm.FormY;
						select_ = GameForm.StatusY + scrollValue_;
					}
					//スクロールバー
					if (GameForm.ListMax>6){GameView.AddTouch(g,12,220,86,3,107,0x40000,TouchOption.Create(new int[]{GameForm.ListMax,6,2*65536}).Flag(4));}
					else {GameView.AddTouch(g,12,220,86,3,107,0x40000,TouchOption.Create(new int[]{GameForm.ListMax,6,2*65536}));}
					//施設
					g.SetColor(60, 100, 200);
					g.DrawString("名前", 52, 70);
					g.DrawString("石高", 212, 70,4);
					if (GameForm.FormY + GameForm.StatusY < GameForm.ListMax){g.DrawString("決定で住宅に移動します", 120, 198,2);}
				}
				else if (GameForm.FormPageNow == 4)
				{
					// Page 4's header icon is drawn before the shared scroll logic.
					g.DrawImage(GameForm.imgDataIcon,28,69,39,73,15,15);
					if (GameForm.StatusY!=select_-scrollValue_||GameForm.FormY!=scrollValue_)
					{
						scrollValue_ = GameForm.FormY;
						select_ = GameForm.StatusY + scrollValue_;
					}
					//スクロールバー
					if (GameForm.ListMax>6){GameView.AddTouch(g,12,220,86,3,107,0x40000,TouchOption.Create(new int[]{GameForm.ListMax,6,2*65536}).Flag(4));}
					else {GameView.AddTouch(g,12,220,86,3,107,0x40000,TouchOption.Create(new int[]{GameForm.ListMax,6,2*65536}));}
					//施設
					g.SetColor(60, 100, 200);
					g.DrawString("名前", 52, 70);
					g.DrawString("石高", 212, 70,4);
					if (GameForm.FormY + GameForm.StatusY < GameForm.ListMax){g.DrawString("決定でお店に移動します", 120, 198,2);}
				}
				//共通
				g.SetColor(255, 177, 159);
				// Highlight for the cursor row: the top is 93 + 16 * StatusY, so StatusY 2 gives y
				// 125, and the arrow on the right jiggles by KeyAnimeT / 5 % 3.
				g.FillRect(24, 106 + 16 * GameForm.StatusY - 13, 189, 14);
				g.DrawImage(GameForm.imgMain,213-GameForm.KeyAnimeT/5%3,106+16*GameForm.StatusY-13+2,66,0,16,10);
				// Six visible rows, each 16 pixels below the last, starting from list entry FormY.
				for (t = 0; t < 6; t++)
				{
					// Rows past ListMax are left blank. Each drawn row registers a touch worth
					// 0x20000 | (scrollValue_ + t), since + binds tighter than |, so scrollValue_
					// 3 and t 2 give 0x20005.
					if (GameForm.FormY + t < GameForm.ListMax)
					{
						//タッチカーソル
						GameView.AddTouch(g,11,24,106+16*t-13,189,14,0x20000|scrollValue_+t,TouchOption.Create().Margin(20,20,0,0));
						// Pages 0 and 3 hold resident indices in List, pages 2 and 4 building
						// indices, and page 1 kind indices.
						if (GameForm.FormPageNow == 0)
						{
							// The clip keeps the resident sprite inside a 16 by 18 cell at the
							// row's left.
							g.SetClip(27, 94 + 16 * t - 13+12-4, 16, 18);
							GameForm.DrawHuman(g, 27, 89+16*t,GameForm.HumanFace[GameForm.List[GameForm.FormY + t]],GameForm.HumanBody(GameForm.List[GameForm.FormY + t]),3,GameForm.HumanFireNow[GameForm.List[GameForm.FormY + t]]);
							g.ClearClip();
							if (GameForm.FormX == 0)
							{
								g.SetColor(30, 30, 30);
								// The name comes from the resident's kind,
								// ZyuminName[HumanZyumin[h]], not from the resident slot itself.
								g.DrawString(GameForm.ZyuminName[GameForm.HumanZyumin[GameForm.List[GameForm.FormY + t]]],48,106+16*t-12);
								GameForm.DrawYen(g,164,106+16*t-10, GameForm.HumanChokin[GameForm.List[GameForm.FormY + t]], 1, 1);
								// A resident with a negative HumanHome shows "--" in place of a
								// total.
								if (GameForm.HumanHome[GameForm.List[GameForm.FormY + t]] >= 0)
								{
									GameForm.DrawYen(g, 212, 106 + 16 * t - 10, GameForm.CallHumanKokudaka( GameForm.List[GameForm.FormY + t]), 0, 1, 3);
								}
								else
								{
									g.DrawString("--", 212, 106 + 16 * t - 12,4);
								}
							}
							else if (GameForm.FormX == 1)
							{
								g.SetColor(30, 30, 30);
								g.DrawString(GameForm.JobName[GameForm.HumanJobIndex[GameForm.List[GameForm.FormY + t]]], 48, 106 + 16 * t - 12);
								// The level icon's source is x 131 + 10 * level and y 20 + level /
								// 5 * 12, so level 7 takes x 201, y 32, and levels 0 to 4 share
								// the upper row.
								g.DrawImage(GameForm.imgMain, 83, 106 + 16 * t - 11, 131+10*GameForm.ZyuminJobLevel[GameForm.HumanZyumin[GameForm.List[GameForm.FormY + t]]][GameForm.HumanJobIndex[GameForm.List[GameForm.FormY + t]]], 20 + GameForm.ZyuminJobLevel[GameForm.HumanZyumin[GameForm.List[GameForm.FormY + t]]][GameForm.HumanJobIndex[GameForm.List[GameForm.FormY + t]]]/5*12, 10, 12);
								for (t2 = 0; t2 < 4; t2++)
								{
									// Values of 80 or more are drawn through the DrawYen overload
									// with an extra trailing argument.
									if (GameForm.ZyuminParaNow_(GameForm.HumanZyumin[GameForm.List[GameForm.FormY + t]], 3 - t2) >= 80)
									{
										GameForm.DrawYen(g, 212 - t2 * 28-2, 106 + 16 * t - 11, GameForm.ZyuminParaNow_(GameForm.HumanZyumin[GameForm.List[GameForm.FormY + t]], 3 - t2), 0, 1,1);
									}
									else
									{
										GameForm.DrawYen(g, 212 - t2 * 28-2, 106 + 16 * t - 11, GameForm.ZyuminParaNow_(GameForm.HumanZyumin[GameForm.List[GameForm.FormY + t]], 3 - t2), 0, 1);
									}
								}
							}
						}
						else if (GameForm.FormPageNow == 1)
						{
							g.SetColor(30, 30, 30);
							// Here List holds kind indices, so the name and counts come from the
							// Kentiku arrays.
							g.DrawString(GameForm.KentikuName[GameForm.List[GameForm.FormY + t]], 28, 106 + 16 * t - 12);
							if (GameForm.FormX == 0)
							{
								// The per-row profit uses the same KaishaPList walk as the footer
								// total, limited to this row's kind.
								int RiekiSum = 0;
								for(var cnt2=0;cnt2<GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[GameForm.FormY + t]]];cnt2++)
									{RiekiSum += GameForm.BillRieki[GameForm.KaishaPList[GameForm.KentikuPoint[GameForm.List[GameForm.FormY + t]]][cnt2]];}
								if (RiekiSum < 0){
									g.SetColor(255, 30, 30);
								} else {
									g.SetColor(30, 30, 30);
								}
								g.DrawString(YEN("両", RiekiSum), 208, 106+16*t-12, 4);
								g.SetColor(30, 30, 30);
								g.DrawString(LT("<0>個", GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[GameForm.FormY + t]]]), 146, 106+16*t-12, 4);
							}
							else
							{
								// The level is drawn only for kinds whose KentikuMode is 2.
								if (GameForm.KentikuMode[GameForm.List[GameForm.FormY + t]] == 2){
									g.DrawString(LT("Lv.<0>", GameForm.KentikuLevel[GameForm.List[GameForm.FormY + t]]), 146, 106 + 16 * t - 12, 4);
								}
								// Per-row maintenance is KentikuIzihi times this kind's building
								// count, as in the footer.
								int KentikuIzih = GameForm.KentikuIzihi[GameForm.List[GameForm.FormY + t]]*GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[GameForm.FormY + t]]];
								g.DrawString(YEN("両", KentikuIzih), 208, 106+16*t-12, 4);
							}
						}
						else if (GameForm.FormPageNow == 2)
						{
							//施設
							g.SetColor(30, 30, 30);
							// Here List holds building indices, so BillName, CallBillKokudaka and
							// BillRieki are read directly.
							g.DrawString(GameForm.BillName[GameForm.List[GameForm.FormY + t]], 28, 106 + 16 * t - 12);
							GameForm.DrawYen(g, 146,106+16*t-10, GameForm.CallBillKokudaka(GameForm.List[GameForm.FormY + t]), 0, 1, 3);
							g.DrawString(YEN((GameForm.BillRieki[GameForm.List[GameForm.FormY + t]])), 208, 106+16*t-12, 4);
						}
						else if (GameForm.FormPageNow == 3)
						{
							g.SetClip(51, 94 + 16 * t - 13+12-4, 16, 18);
							GameForm.DrawHuman(g, 51, 89+16*t,GameForm.HumanFace[GameForm.List[GameForm.FormY + t]],GameForm.HumanBody(GameForm.List[GameForm.FormY + t]),3,GameForm.HumanFireNow[GameForm.List[GameForm.FormY + t]]);
							g.ClearClip();
							g.SetColor(30, 30, 30);
							// The rank is the absolute position plus one, so scrolling keeps ranks
							// continuous: FormY 4 and t 0 show rank 5.
							g.DrawString(LT("<0>位",(GameForm.FormY+t+1)),28,106+16*t-12);
							g.DrawString(GameForm.ZyuminName[GameForm.HumanZyumin[GameForm.List[GameForm.FormY + t]]],72,106+16*t-12);
							GameForm.DrawYen(g, 208, 106 + 16 * t - 10, GameForm.CallHumanKokudaka(GameForm.List[GameForm.FormY + t]), 0, 1, 3);
						}
						else if (GameForm.FormPageNow == 4)
						{
							g.SetColor(30, 30, 30);
							g.DrawString(LT("<0>位",(GameForm.FormY+t+1)),28,106+16*t-12);
							// The clip ends the kind and building name at x 172 so it cannot run
							// into the value column.
							g.SetClip(52,0,120,240);
							g.DrawString(LT(GameForm.KentikuName[GameForm.BillKentiku[GameForm.List[GameForm.FormY + t]]])+" "+GameForm.BillName[GameForm.List[GameForm.FormY + t]],52,106+16*t-12);
							g.ClearClip();
							GameForm.DrawYen(g, 208, 106 + 16 * t - 10, GameForm.CallBillKokudaka(GameForm.List[GameForm.FormY + t]), 0, 1, 3);
						}
					}
				}
			}
			// 領地
			if (GameForm.ModeForm == 13)
			{
				// StatusX 0 and 1 share the domain title, StatusX 2 shows the breakdown; the
				// summary body itself is drawn only for StatusX 0.
				if (GameForm.StatusX < 2)
				{
					GameForm.DrawWindow(g, 220, 170, 11, LT("城下町") + " " + LT(GameForm.MapFieldName[GameForm.MapFieldIndex]));
				}
				else if (GameForm.StatusX == 2)
				{
					GameForm.DrawWindow(g, 220, 170, 11, "石高の詳細");
				}
				GameForm.DrawBox(g, 17, 85, 219, 195);
				if (GameForm.StatusX == 0)
				{
					// A one-page scroll bar, given as 1 item with 1 visible.
					GameView.AddTouch(g,12,220,86,3,107,0x100000,TouchOption.Create(new int[]{1,1,0}).Flag(2));
					g.DrawImage(GameForm.imgDataIcon, 23, 69, 54, 59, 13, 14);
					g.SetColor(60, 100, 200);
					g.DrawString(LF("10,-4,+2"),GameForm.TownName, 44, 70);
					g.DrawImage(GameForm.imgMain, 134, 72, 77, 10, 13, 10);
					// The star icon uses the same sheet layout as job levels: TownStar 5 takes x
					// 181, y 32.
					g.DrawImage(GameForm.imgMain, 152, 71, 131+10*GameForm.TownStar, 20+12*(GameForm.TownStar/5), 10, 12);
					g.SetColor(30, 30, 30);
					// StarName is read with TownStar - 1, so TownStar must be 1..5 here.
					g.DrawString(GameForm.StarName[GameForm.TownStar - 1], 191, 70, 2);
					// The summary body is drawn only while FormY is 0.
					if (GameForm.FormY == 0)
					{
						g.SetColor(224, 255, 224);
						g.FillRect(97, 95, 114, 53);
						g.SetColor(224, 255, 224);
						g.FillRect(97, 151, 114,36);
						g.SetColor(255, 177, 159);
						// Three touch rows 18 pixels apart, worth 0x20000 to 0x20002, with the
						// cursor row filled at 95 + 18 * StatusY.
						GameForm.DrawFillTouch(g, 97,95,114,17,GameForm.KeyAnimeT);
						GameForm.DrawFillTouch(g, 97,113,114,17,GameForm.KeyAnimeT);
						GameForm.DrawFillTouch(g, 97,131,114,17,GameForm.KeyAnimeT);
						g.SetColor(255, 177, 159);											
						g.FillRect(97, 95 + 18 * GameForm.StatusY, 114, 17);
						g.DrawImage(GameForm.imgMain,208-GameForm.KeyAnimeT/5%3,95+18*GameForm.StatusY-13+5+12,66,0,16,10);
						GameView.AddTouch(g,3,97,95,114,17,0x20000) ;
						GameView.AddTouch(g,3,97,113,114,17,0x20001) ;
						GameView.AddTouch(g,3,97,131,114,17,0x20002) ;
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,-3,+2"),"総石高", 102, 97);
						g.DrawImage(GameForm.imgDataIcon, 99, 153, 39, 73, 15, 15);
						g.DrawImage(GameForm.imgDataIcon, 99, 172, 54, 73, 15, 15);
						g.SetColor(60, 100, 200);
						g.DrawString(LF("10,-3,+2"),"住民TOP", 102, 115);
						g.DrawString(LF("10,-3,+2"),"お店TOP", 102, 133);
						g.DrawString("お店", 119, 154);
						g.DrawString("横丁", 193, 154, 4);
						g.DrawString("工芸品", 119, 173);
						g.SetColor(60, 100, 200);
						if (GameForm.StatusY == 0) {
							g.DrawString("領内の合計石高の詳細を見ます", 120, 198, 2);
						}
						else if (GameForm.StatusY == 1) {
							g.DrawString("住民の石高TOP10が見れます", 120, 198, 2);
						}
						else if (GameForm.StatusY == 2) {
							g.DrawString("お店の石高TOP10が見れます", 120, 198, 2);
						}
						// ZyuminMax serves as scratch for each figure below in turn and is reset
						// before each.
						int ZyuminMax = 0;
						for (t = 0;t<GameForm.HumanMax;t++)
						{
							// Only enabled residents with a home whose kind has mode 1 compete;
							// CallHumanKokudaka is called once for the test and again to keep the
							// value.
							if (GameForm.HumanEnabled[t]>0 
								&& GameForm.HumanHome[t] >= 0 
								&& GameForm.KentikuMode[GameForm.BillKentiku[GameForm.HumanHome[t]]] == 1
								&& ZyuminMax < GameForm.CallHumanKokudaka(t)
							)
							{
								ZyuminMax = GameForm.CallHumanKokudaka(t);
							}
						}
						GameForm.DrawYen(g, 204+(Jp()?0:2), 117, ZyuminMax, 0, 1, 3);
						ZyuminMax = 0;
						for (t = 0;t<GameForm.BillMax;t++)
						{
							// The best building total comes from BillKokudaka directly, over
							// enabled buildings whose kind mode is positive and not 1, 4 or 5.
							if (GameForm.BillEnabled[t]>0
								&& GameForm.KentikuMode[GameForm.BillKentiku[t]]>0
								&& GameForm.KentikuMode[GameForm.BillKentiku[t]] != 1 
								&& GameForm.KentikuMode[GameForm.BillKentiku[t]] != 4 
								&& GameForm.KentikuMode[GameForm.BillKentiku[t]] != 5  
								&& ZyuminMax < GameForm.BillKokudaka[t]
							)
							{
								ZyuminMax = GameForm.BillKokudaka[t];
							}
						}
						GameForm.DrawYen(g, 204+(Jp()?0:2), 135, ZyuminMax, 0, 1, 3);
						g.SetColor(30, 30, 30);
						ZyuminMax = 0;
						// Counts kinds that have reached enabled level 3 and have mode 2 or 8.
						for (t = 0;t<GameForm.KentikuMax;t++)
						{
							if (GameForm.KentikuEnabled[t] >= 3)
							{
								if (GameForm.KentikuMode[t] == 2 || GameForm.KentikuMode[t] == 8) {
									ZyuminMax++;
								}
							}
						}
						g.DrawString("" + ZyuminMax, 159, 154, 4);
						ZyuminMax = 0;
						// Counts SenmonPointList entries above zero.
						for (t = 0;t<GameForm.SenmonMax;t++)
						{
							if (GameForm.SenmonPointList[t] > 0)
							{
								ZyuminMax++;
							}
						}
						g.DrawString("" + ZyuminMax, 208, 154, 4);
						ZyuminMax = 0;
						// Counts KougeiEnabled entries at 3 or more.
						for (t = 0;t<GameForm.KougeiMax;t++)
						{
							if (GameForm.KougeiEnabled[t] >= 3)
							{
								ZyuminMax++;
							}
						}
						g.DrawString(LT("",ZyuminMax),208, 173, 4);
						g.SetColor(30, 30, 30);
						// Counts residents per job t = 0..4 with the same enabled and mode-1 home
						// test as above.
						for (t = 0;t<5;t++)
						{
							ZyuminMax = 0;
							for (t2 = 0;t2<GameForm.HumanMax;t2++)
							{
								if (GameForm.HumanEnabled[t2] > 0 && GameForm.HumanJobIndex[t2] == t 
									&& GameForm.HumanHome[t2] >= 0
									&& GameForm.KentikuMode[GameForm.BillKentiku[GameForm.HumanHome[t2]]] == 1){
									ZyuminMax++;
								}
							}							
							// The background is drawn for all five rows, so the job 4 row stays
							// blank while nobody holds that job.
							g.SetColor(255,245,255);
							g.FillRect(24, 90 + 19 * (1 + t) -12-2, 68, 18);
							if (t <= 3 || (t == 4 && ZyuminMax > 0)){
								g.SetColor(60,100,200);
								g.DrawString(GameForm.JobName[t], 28, 90 + 19 * (1 + t) -12);
								g.SetColor(30,30,30);
								g.DrawString(LT("",ZyuminMax),88, 90 + 19 * (1 + t) -12,4);
							}
						}
						// The town total goes in the top row, beside its label at y 97.
						GameForm.DrawYen(g, 204+(Jp()?0:2), 99, GameForm.TownKokudaka, 0, 1,3);
					}
				}
				// Five parts from TownListKokudaka, 18 pixels apart from y 99, then the town total
				// at the foot.
				if (GameForm.StatusX == 2)
				{
					g.SetColor(60, 100, 200);
					g.DrawString("項目", 56, 70);
					g.DrawString("石高", 204, 70,4);
					
					g.DrawString(LF("10,-8,+2"),LT("<0> 総石高",GameForm.TownName), 32, 198);
					g.DrawImage(GameForm.imgDataIcon, 32, 96, 53, 58, 15, 15);
					g.SetClip(32, 114, 15, 15);
					GameForm.DrawHuman(g, 32, 114, 7, 0,3);
					g.ClearClip();
					g.DrawImage(GameForm.imgDataIcon, 32, 132, 39, 73, 15, 15);
					g.DrawImage(GameForm.imgMain, 31, 149, 64, 54, 16, 16);
					g.DrawImage(GameForm.imgDataIcon, 32, 168, 54, 73, 15, 15);
					g.SetColor(30, 30, 30);
					g.DrawString("基礎とお城", 56, 97);
					g.DrawString("住民の石高", 56, 115);
					g.DrawString("お店や施設", 56, 133);
					g.DrawString("植物など", 56, 151);
					g.DrawString("工芸品", 56, 169);
					for (t = 0; t < 5; t++)
					{
						GameForm.DrawYen(g, 204, 109+18*t-10, GameForm.TownListKokudaka[t], 0, 1, 3);
					}
					GameForm.DrawYen(g, 204, 200, GameForm.TownKokudaka, 0, 1, 3);
				}
			}
			// 領地会話
			if (GameForm.ModeForm == 14)
			{
				// KaiwaTime counts revealed characters across the page's four lines,
				// KaiwaLine[KaiwaPage * 4] to KaiwaLine[KaiwaPage * 4 + 3].
				if (GameForm.KaiwaTime < StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 1] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 2] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 3]))
				{
					// Each call reveals 3 more characters when Jp() is true, otherwise 5.
					GameForm.KaiwaTime += Jp()?3:5;
				}
				// The clamp stops the count at the page's total length, so the completion test
				// below turns true exactly on the last step.
				if (GameForm.KaiwaTime > StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 1] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 2] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 3]))
				{
					GameForm.KaiwaTime = StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 1] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 2] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 3]);
				}
				GameForm.DrawWindow(g, 204, 132, 0, "会話ウィンドウ");
				GameForm.DrawBox(g, 25, 81, 214, 158);

				// A portrait is drawn when either face or body is zero or more; a face of -2
				// instead draws one of two icons chosen by TownHisyoGraph.
				if (GameForm.KaiwaFaceG >= 0 || GameForm.KaiwaBodyG >= 0)
				{
					GameForm.DrawHuman(g, 182, 151, GameForm.KaiwaFaceG,GameForm.KaiwaBodyG,6);
				}
				else if (GameForm.KaiwaFaceG == -2)
				{
					if (GameForm.TownHisyoGraph == 0)
					{
						g.DrawImage(GameForm.imgDataIcon, 182, 156, 0, 59, 15, 27);
					}
					else
					{
						g.DrawImage(GameForm.imgDataIcon, 178, 158, 15, 59, 23, 25);
					}
				}
				g.DrawImage(GameForm.imgMain, 170, 155, 115, 0, 7, 6);
				// k[t] is how many characters of line t to show; with line lengths 10, 8, 12 and 5
				// and KaiwaTime 20, the third branch gives k = {10, 8, 2, 0}.
				int[] k = new int[4];
				if (GameForm.KaiwaTime <= StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4]))
				{
					k[0] = GameForm.KaiwaTime;
				}
				else if (GameForm.KaiwaTime <= StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4]) + StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 1]))
				{
					k[0] = StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4]);
					k[1] = GameForm.KaiwaTime - StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4]);
				}
				else if (GameForm.KaiwaTime <= StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4]) + StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 1]) + StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 2]))
				{
					k[0] = StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4]);
					k[1] = StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 1]);
					k[2] = GameForm.KaiwaTime - StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4]) - StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 1]);
				}
				else
				{
					k[0] = StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4]);
					k[1] = StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 1]);
					k[2] = StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 2]);
					k[3] = GameForm.KaiwaTime - StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4]) - StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 1]) - StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 2]);
				}
				g.SetColor(90, 50, 30);
				for (t = 0; t <= 3; t++)
				{
					// SubstringJ draws the first k[t] characters of each line, so unrevealed lines
					// draw nothing.
					g.DrawString(LF(",-2"),StringEx.SubstringJ(GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + t], 0, k[t]), 36, 102 + 16 * t - 12);
				}
				// Once the page is fully shown, the prompt's height toggles between 0 and 3 every
				// 8 frames, making it blink.
				if (StringEx.Length(GameForm.KaiwaLine[GameForm.KaiwaPage * 4] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 1] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 2] + GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 3]) <= GameForm.KaiwaTime)
				{
					g.DrawImage(GameForm.imgMain, 197, 152, 60, 0, 6, 3 * (GameForm.KeyAnimeT / 8 % 2));
				}
				g.SetColor(90, 50, 30);
				g.DrawString(GameForm.KaiwaName, 104, 166, 2);
				// Registers the touch for advancing the conversation.
				GameView.AddTouch(2);
			}
			// 領地メッセージ
			if (GameForm.ModeForm == 15)
			{
				// ModeCaption picks the text; a value with no matching branch leaves the box
				// empty.
				GameForm.DrawWindow(g, 200, 110, 0, "メッセージ");
				GameForm.DrawBox(g, 26, 90, 213, 148);
				g.SetColor(30, 30, 30);

				if (GameForm.ModeCaption == 1)
				{
					g.DrawString("このデータは既に", 120, 105, 2);
					g.DrawString("登録されています", 120, 121, 2);
				}
				if (GameForm.ModeCaption == 2)
				{
					g.DrawString("ランキングに登録を", 120, 105, 2);
					g.DrawString("先に行って下さい", 120, 121, 2);
				}
				if (GameForm.ModeCaption == 3)
				{
					g.DrawString("通信を許可し電波状況", 120, 105, 2);
					g.DrawString("を確認して下さい", 120, 121, 2);
				}
				if (GameForm.ModeCaption == 4)
				{
					g.DrawString("ロードできるデータ", 120, 105, 2);
					g.DrawString("がありません", 120, 121, 2);
				}
				if (GameForm.ModeCaption == 5)
				{
					g.DrawString("最新のかわら版が配られました", 120, 113, 2);
				}
				if (GameForm.ModeCaption == 50)
				{
					g.DrawString("ゲームセーブ中", 120, 113, 2);
				}
				if (GameForm.ModeCaption == 51)
				{
					g.DrawString("ゲームセーブ完了", 120, 113, 2);
				}
				if (GameForm.ModeCaption == 52)
				{
					g.DrawString("資金が足りません", 120, 113, 2);
				}
				if (GameForm.ModeCaption == 58)
				{
					g.DrawString("0Pは登録できません", 120, 113, 2);
				}
				if (GameForm.ModeCaption == 59)
				{
					g.DrawString("0両は登録できません", 120, 113, 2);
				}
				if (GameForm.ModeCaption == 100)
				{
					g.DrawString(GameForm.KentikuName[GameForm.KentikuIndex]+"は"+GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.KentikuIndex]]+"個あります", 120, 105, 2);
					g.DrawString("その他詳細は工事中", 120, 123, 2);
				}
				if (GameForm.ModeCaption == 150)
				{
					g.DrawString("ゲームを終了します", 120, 114, 2);
				}
				if (GameForm.ModeCaption == 151)
				{
					g.DrawString("ゲームを終了して", 120, 105, 2);
					g.DrawString("カイロパークへ接続します", 120, 123, 2);
				}
				if (GameForm.ModeCaption == 153)
				{
					// The slot's day count is split into year, month and week: 53 gives 53 / 48 +
					// 1 = 2, 53 / 4 - 12 + 1 = 2 and 53 % 4 + 1 = 2.
					g.DrawString(GameForm.SlotName[GameForm.StatusY]+" "+(GameForm.SlotTimeDay[GameForm.StatusY] / 48 + 1)+"年 "+(GameForm.SlotTimeDay[GameForm.StatusY] / 4 - GameForm.SlotTimeDay[GameForm.StatusY] / 48 * 12 + 1)+"月 "+(GameForm.SlotTimeDay[GameForm.StatusY] % 4 + 1)+"週", 120, 105, 2);
					g.DrawString("に上書き保存します", 120, 123, 2);
				}
				// Captions below 150 get a single OK button; 150 and above get a yes/no pair.
				if (GameForm.ModeCaption < 150)
				{
					g.SetColor(255, 177, 159);
					g.FillRect(101, 155, 38, 14);
					g.SetColor(0, 0, 0);
					g.DrawString("了解", 120, 156, 2);
					GameView.AddTouch(2);
				}
				else
				{
					g.SetColor(255, 177, 159);
					// YesNoX 0 or 1 moves the highlight 72 pixels, to x 59 or x 131, over the
					// touch areas worth 0xD0000 and 0xD0001.
					g.FillRect(59+GameForm.YesNoX*72, 154, 50, 16);
					GameView.AddTouch(g,3,65,155,38,14,0xD0000);
					GameView.AddTouch(g,3,137,155,38,14,0xD0001);
					g.SetColor(0, 0, 0);
					if (Jp()){g.DrawString(" はい 　　　いいえ", 120, 156, 2);}
					else {g.DrawString("はい", 84, 156, 2);g.DrawString("いいえ", 156, 156, 2);}
				}
			}
			
			// 領地ミニマップ
			int sw = view_.GetSideSoftWidth(); 
			// gameWidth goes through ClampMin with 240 plus both side strips before s is taken
			// from it.
			int gameWidth = main.AppData.ClampMin(view_.GetGameWidth(), 240 + sw * 2);
			// s scales the legend's 240-wide layout to the width between the side strips:
			// gameWidth 400 with sw 20 gives s = 360 / 240 = 1.5.
			float s = ((float)gameWidth - sw*2) / 240f;
			// The minimap draws the map in isometric form, each cell (x, y) at 4 * (x - y) across
			// and 2 * (x + y) down, raised 2 pixels per 20 of height.
			if (GameForm.ModeForm == 16)
			{
				// The origin goes to 0, 0 so everything below is laid out in full-view
				// coordinates.
				int oldOriginX = g.GetOriginX(), oldOriginY = g.GetOriginY();
				g.SetOrigin(0, 0);
				
				// While CheckFirstTouch(17) reports true, the drag area spans 2000 by 2000 around
				// the origin; otherwise it covers only the view.
				if (view_.CheckFirstTouch(17)) {
					GameView.AddTouch(g,17,-1000,-1000,2000,2000,0,TouchOption.Drag(1,1).Flag(40));
				}
				else {
					GameView.AddTouch(g,17,0,0,GameForm.VIEW_W, GameForm.VIEW_H+23,0,kairo.unity.surface.TouchOption.Drag(1,1));
				}				
				
				// WX centres the projected map: with MapMaxX and MapMaxY both 20 and gameWidth 240
				// it is 120 + 80 - 80 - 2 = 118.
				int WX = 0 + gameWidth/2+GameForm.MapMaxY*4-((GameForm.MapMaxX*4+GameForm.MapMaxY*4)/2)-2;
				// TMapY places the map's top 60 pixels above the middle of the view.
				int TMapY = view_.GetGameHeight()/2 - 60;
				// The offscreen is created only while miniMap is null; its callbacks read the map
				// arrays and KeyAnimeT, and capture gameWidth.
				if (miniMap == null)
				{
					miniMap = kairo.unity.graphics.Offscreen.CreateOffscreen(graphic=>
					{
						for (var zy = 0;zy < MapMaxY;zy++)
						{
							for (var zx = 0;zx < MapMaxX;zx++)
							{
								// zx * zy == 0 short-circuits first, so the left and upper
								// neighbours are read only when both indices are at least 1 and
								// index -1 is never touched. A border cell, or one whose height
								// differs from a neighbour, gets one sprite when UseLevel or its
								// MapTakasaNow2 is 3 or more; otherwise two layers are drawn.
								if ((zx * zy == 0 || MapTakasaNow[zx][zy] != MapTakasaNow[zx - 1][zy] || MapTakasaNow[zx][zy] != MapTakasaNow[zx][zy - 1]) &&
									(UseLevel >= 3 || MapTakasaNow2[zx][zy] >= 3)
								)
								{
									// Column (KeyAnimeT - zx) / 6 & 15 offsets WalkY per column,
									// so neighbouring columns bob out of step, and the source row
									// is MapTakasa / 20 * 4.
									graphic.DrawImage(GameForm.imgField,zy * 4 + zx * 4 - 4 + 12 - MapTakasa[zx][zy] / 20 * 2 - 4,zy * 2 + zx * 2 - 6 + WalkY[(KeyAnimeT - zx) / 6 & 15],160+MapImage[zx][zy] * 8,MapTakasa[zx][zy] / 20 * 4,8,4);
								}
								else
								{
									graphic.DrawImage(GameForm.imgField,zy * 4 + zx * 4 - 4 + 12 - MapTakasa[zx][zy] / 20 * 2 - 4,zy * 2 + zx * 2 - 6 + WalkY[(KeyAnimeT - zx) / 6 & 15],152,MapTakasa[zx][zy] / 20 * 4,8,4);
									graphic.DrawImage(GameForm.imgField,zy * 4 + zx * 4 - 4 + 12 - MapTakasa[zx][zy] / 20 * 2 - 4,zy * 2 + zx * 2 - 6 + WalkY[(KeyAnimeT - zx) / 6 & 15], 160+MapImage[zx][zy] * 8,0,8,4);
								}
								graphic.DrawImage(GameForm.imgField,zy * 4 + zx * 4 - 4 + 12 - MapTakasa[zx][zy] / 20 * 2 - 4,zy * 2 + zx * 2 - 6 + WalkY[(KeyAnimeT - zx) / 6 & 15], 152+MapTyuu[zx][zy]*8,MapTakasa[zx][zy] / 20 * 4,8,4);
							}	
						}
						graphic.DrawImage(GameForm.imgField,121 + 0*(gameWidth - 131)/(GameForm.MapMaxX-1) - GameForm.CursorPointerX*(gameWidth - 131)/(GameForm.MapMaxX-1)/16,225+(64 - GameForm.MapTakasa[GameForm.CursorPointerX][0])/20*2+ 0*(view_.GetGameHeight() - 30)/(GameForm.MapMaxY-1) - GameForm.CursorPointerY*(view_.GetGameHeight() - 30)/(GameForm.MapMaxY-1)/16- GameForm.CursorPointerY/16 + - GameForm.CursorPointerX/16,152+128+128,64,18,18);
						graphic.DrawImage(GameForm.imgField,120  + 0*(gameWidth - 131)/(GameForm.MapMaxX-1) - GameForm.CursorPointerX*(gameWidth - 131)/(GameForm.MapMaxX-1)/16 + 29,218 +(64 - GameForm.MapTakasa[GameForm.CursorPointerX][GameForm.MapMaxY - 1])/20*2+ 0*(view_.GetGameHeight() - 30)/(GameForm.MapMaxY-1) - GameForm.CursorPointerY*(view_.GetGameHeight() - 30)/(GameForm.MapMaxY-1)/16- GameForm.CursorPointerY/16 + - GameForm.CursorPointerX/16 +20,152+128+128+18,64+26,20,13);
						graphic.ClearClip();
					}, null, g2=>
					{
						// The offscreen is the full game width and half the game height less 20.
						g2.width = view_.GetGameWidth();
						g2.height = view_.GetGameHeight()/2 - 20;
					},0);
				}
				
				// Only buildings whose kind has mode 4 get a marker, placed by the same isometric
				// rule from WX and TMapY and lifted by the cell's height.
				for (t = 0; t < GameForm.BillMax; t++)
				{
					if (GameForm.BillEnabled[t] > 0 && GameForm.KentikuMode[GameForm.BillKentiku[t]] == 4)
					{
						g.DrawImage(GameForm.imgDataIcon, WX - 4 + GameForm.BillPointX[t] * 4 - GameForm.BillPointY[t] * 4 - 1, TMapY + GameForm.BillPointX[t] * 2 + GameForm.BillPointY[t] * 2 - GameForm.MapTakasa[GameForm.BillPointX[t]][GameForm.BillPointY[t]] / 20 * 2 - 1 - 12, 54, 59, 13, 14);
					}
				}
				
				// The cached image is drawn only once it holds content, from source row 25 onward
				// at y 22.
				if(miniMap != null && !miniMap.IsEmpty){
					g.DrawImage(miniMap.Image,0,22, 0,25,view_.GetGameWidth(), view_.GetGameHeight()-25);
				}
				
				// タブレット
				g.SetColor(142, 204, 165);
				// Bottom panel: 40-pixel bands across the full width, then an inner panel inset by
				// sw + 38 on each side.
				g.FillRect(0, view_.GetGameHeight() - 40, gameWidth, 40);
				g.SetColor(59, 169, 77);
				g.FillRect(0, view_.GetGameHeight() - 39, gameWidth, 37);
				g.SetColor(112, 80, 52);
				g.FillRect(0, view_.GetGameHeight()-1, gameWidth, 1);
				g.SetColor(184, 218, 111);
				g.FillRect(sw+38, view_.GetGameHeight() - 38, gameWidth - sw*2 - 77, 35);
				g.SetColor(212, 241, 148);
				g.FillRect(sw+39, view_.GetGameHeight() - 37, gameWidth - sw*2 - 79, 33);
				// The label is drawn twice, first one pixel lower in a darker colour, then in
				// light grey on top, to give it a shadow.
				townLabel = LT("<0> 領地",GameForm.TownName);
				g.SetColor(157, 128, 95);
				g.DrawString(townLabel, gameWidth / 2, TMapY - 24 + 1,2);
				g.SetColor(240, 240, 240);
				g.DrawString(townLabel, gameWidth / 2, TMapY - 24,2);
				// Icons sit 6 pixels outside each end of the centred label, using the font's
				// measured width.
				g.DrawImage(GameForm.imgDataIcon, gameWidth / 2 - font.StringWidth(townLabel) / 2 - 13 - 6, TMapY - 24-2, 54, 59, 13, 14);
				g.DrawImage(GameForm.imgDataIcon, gameWidth / 2 + font.StringWidth(townLabel) / 2 + 6, TMapY - 24-2, 54, 59, 13, 14);
				// Six legend swatches in three columns and two rows: a 9 by 9 black square with a
				// 7 by 7 colour inside, at x (47 + 52 * column) * s + sw, shifted 4 left when Jp()
				// is false.
				for (t = 0; t < 6; t++)
				{
					g.SetColor(0, 0, 0);
					g.FillRect((47 + 26*2*(t % 3))*s+sw+((Jp()?0:-4)), view_.GetGameHeight()-240+180+27+16*(t/3), 9, 9);
					if (t == 0){
						g.SetColor(191, 191, 191);
					}
					if (t == 1){
						g.SetColor(255, 255, 0);
					}
					if (t == 2){
						g.SetColor(255, 0, 255);
					}
					if (t == 3){
						g.SetColor(36, 219, 0);
					}
					if (t == 4){
						g.SetColor(108, 175, 255);
					}
					if (t == 5){
						g.SetColor(240, 98, 20);
					}
					g.FillRect((47 + 26*2*(t % 3) + 1)*s+sw+((Jp()?0:-4)), view_.GetGameHeight()-240+180+27+16*(t/3) + 1, 7, 7);
				}
				g.SetColor(5, 103, 255);
				// Labels start 13 units right of their swatch column (60, 112, 164), on the same
				// two rows.
				g.DrawString(LF("11,,+1"),"道", 60*s+sw+((Jp()?0:-5)), view_.GetGameHeight() - 7 - 16 - 12);
				g.DrawString(LF("11,,+1"),"植物", 60*s+sw+((Jp()?0:-5)), view_.GetGameHeight() - 7 - 12);
				g.DrawString(LF("11,,+1"),"お店", 112*s+sw+((Jp()?0:-5)), view_.GetGameHeight() - 7 - 16 - 12);
				g.DrawString(LF("11,,+1"),"水路", 112*s+sw+((Jp()?0:-5)), view_.GetGameHeight() - 7 - 12);
				g.DrawString(LF("11,,+1"),"住居", 164*s+sw+((Jp()?0:-5)), view_.GetGameHeight() - 7 - 16 - 12);
				g.DrawString(LF("11,,+1"),"宿", 164*s+sw+((Jp()?0:-5)), view_.GetGameHeight() - 7 - 12);
				g.SetColor(113, 124, 255);
				// The frame turns red-tinted while touchBuildDrag_ is set.
				if (touchBuildDrag_){
					g.SetColor(255, 124, 113);
				}
				// Camera and pointer are scaled to the minimap by 1/7; the frame's size is the
				// view size at scale_ percent, so a 240-wide view at scale_ 200 gives 240 * 100 /
				// 200 / 7 = 17 pixels.
				g.DrawRect(WX + GameForm.CameraX / 7, TMapY + GameForm.CameraY / 7, view_.GetGameWidth() * 100 / GameForm.scale_ / 7,view_.GetGameHeight() * 100 / GameForm.scale_ / 7);
				// Two zero-width rectangles draw a 4-pixel cross at the pointer.
				g.DrawRect(WX + GameForm.PointerX / 7, TMapY + GameForm.PointerY / 7 - 2, 0, 4); //上・下
				g.DrawRect(WX + GameForm.PointerX / 7 - 2, TMapY + GameForm.PointerY / 7, 4, 0); //左・右
				// Two walking figures at the panel's ends, each adding the WalkAnime frame to its
				// own base pose.
				GameForm.DrawHuman(g,(int)(9*s+sw), view_.GetGameHeight() - 34,7,0,3 + GameForm.WalkAnime[GameForm.KeyAnimeT / 6 % 4]);
				GameForm.DrawHuman(g,(int)(216*s+sw), view_.GetGameHeight() - 34,17,1,6 + GameForm.WalkAnime[GameForm.KeyAnimeT / 6 % 4]);
			}
			// 小町
			if (GameForm.ModeForm == 17)
			{
				// Modes 17 and 19 only build their option lists and pass StatusY to DrawMenu as
				// the cursor.
				string[] SLMenu = {"めやす箱"}; 
				DrawMenu(g,SLMenu, TSubMenuX, TSubMenuY, GameForm.StatusY);
			}
			// 名所牽
			if (GameForm.ModeForm == 19)
			{
				string[] SLMenu = {"工芸品","旅客名簿","横丁図鑑"}; 
				DrawMenu(g,SLMenu, TSubMenuX, TSubMenuY, GameForm.StatusY);
			}
		}
	}
}
