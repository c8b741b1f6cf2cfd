using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using kairo.unity.ui;

namespace form
{
	/// <summary>What the menu's entries do to the town.</summary>
	public partial class GameForm
	{
		/// <summary>The one save file, in the working folder.</summary>
		public const string SAVE_FILE = "town.sav";

		/// <summary>BUTTON1 opens the side menu, a queued event its window; otherwise the town ticks.</summary>
		public override bool Update()
		{
			if (canvas_.CheckKeyPulse(Canvas.KEY_BUTTON1))
			{
				ModeMenu = 1;
				ModeForm = 0;
				MenuTime[0] = 0;
				return Push(new SubForm(9));
			}
			if (EventQueueMax > 0)
			{
				OpenEvent();
				return Push(new SubForm(9));
			}
			Tick();
			return true;
		}

		/// <summary>The first queued event: 4 a message with caption 5, 10 and 12 a conversation.</summary>
		private static void OpenEvent()
		{
			int[] e = EventQueue[0];
			Array.Copy(EventQueue, 1, EventQueue, 0, EventQueue.Length - 1);
			EventQueue[EventQueue.Length - 1] = new int[3];
			EventQueueMax--;
			ModeMenu = 0;
			if (e[0] == 4)
			{
				ModeForm = 15;
				ModeCaption = 5;
				return;
			}
			int a = e[0] == 10 ? e[1] : e[2];
			ModeForm = 14;
			Array.Fill(KaiwaLine, "");
			KaiwaLine[0] = EventLine[e[0]];
			KaiwaPage = 0;
			KaiwaTime = 0;
			KaiwaName = ZyuminName[HumanZyumin[a]];
			KaiwaFaceG = HumanFace[a];
			KaiwaBodyG = HumanBody(a);
		}

		public static void SoftKeyChange()
		{
			bool open = ModeMenu == 1 || ModeForm != 0;
			SoftLabelTemp1 = open ? "決定" : "メニュー";
			SoftLabelTemp2 = open ? "戻る" : " ";
		}

		/// <summary>Puts the middle of the view over a point of the map (world units).</summary>
		public static void MoveCamera(int x, int y)
		{
			CameraX = (x - y) / 20 - VIEW_W / 2;
			CameraY = (x + y) / 40 - VIEW_H / 2;
		}

		/// <summary>The cell under the pointer, which stands in the view's isometric pixels.</summary>
		public static int PointerCellX() { return (int)Math.Floor((PointerX * 10 + PointerY * 20) / 600.0); }
		public static int PointerCellY() { return (int)Math.Floor((PointerY * 20 - PointerX * 10) / 600.0); }

		/// <summary>Builds kind k on the pointer's cell when it is free, the kind's limit not reached and the funds cover it (else caption 52).</summary>
		public static bool Build(int k)
		{
			int x = PointerCellX();
			int y = PointerCellY();
			if (x < 0 || y < 0 || x >= MapMaxX || y >= MapMaxY || MapIndex[x][y] != 0 || KentikuBillMax[k] >= 0 && KaishaPListMax[KentikuPoint[k]] >= KentikuBillMax[k])
			{
				return false;
			}
			if (Shikin < KentikuHiyou_(k))
			{
				ModeForm = 15;
				ModeCaption = 52;
				return false;
			}
			Calcu(-KentikuHiyou_(k), KentikuFormX[k]);
			if (KentikuGraph[k] == -2 || KentikuGraph[k] == -3)
			{
				MapIndex[x][y] = 1;
				MapData[x][y] = KentikuPoint[k];
			}
			else
			{
				TownData.Bill(k, x, y);
			}
			return true;
		}

		/// <summary>Starts research on kind k, or refuses: 0..3 points, 4 funds, 5 already running.</summary>
		public static void StartKenkyu(int k)
		{
			int refuse = -1;
			if (Shikin < KenkyuCost(0, k, 4))
			{
				refuse = 4;
			}
			for (int i = 0; i < 4; i++)
			{
				if (KenkyuPoint[i] < KenkyuCost(0, k, i))
				{
					refuse = i;
				}
			}
			if (Array.Exists(KentikuTimeKenkyu, t => t > 0))
			{
				refuse = 5;
			}
			if (refuse >= 0)
			{
				KenkyuNoTime = 40;
				KenkyuNoIndex = refuse;
				return;
			}
			for (int i = 0; i < 4; i++)
			{
				KenkyuPoint[i] -= KenkyuCost(0, k, i);
			}
			Calcu(-KenkyuCost(0, k, 4), KentikuFormX[k]);
			KentikuTimeKenkyu[k] = 1;
		}

		/// <summary>
		/// Fills List for a list page: 0 residents, 1 kinds, 2 the buildings of KentikuIndex, 3 and 4
		/// the top 10 residents and shops by kokudaka; -1 the kinds that can be researched.
		/// </summary>
		public static void FillList(int page)
		{
			List<int> items = new List<int>();
			if (page == 0 || page == 3)
			{
				for (int a = 0; a < HumanMax; a++)
				{
					if (HumanEnabled[a] > 0 && HumanHome[a] >= 0 && (page == 0 || KentikuMode[BillKentiku[HumanHome[a]]] == 1))
					{
						items.Add(a);
					}
				}
			}
			else if (page == 2)
			{
				items.AddRange(new ArraySegment<int>(KaishaPList[KentikuPoint[KentikuIndex]], 0, KaishaPListMax[KentikuPoint[KentikuIndex]]));
			}
			else if (page == 4)
			{
				for (int b = 0; b < BillMax; b++)
				{
					int mode = KentikuMode[BillKentiku[b]];
					if (BillEnabled[b] > 0 && mode > 0 && mode != 1 && mode != 4 && mode != 5)
					{
						items.Add(b);
					}
				}
			}
			else
			{
				for (int k = 0; k < KentikuMax; k++)
				{
					int mode = KentikuMode[k];
					if (KentikuEnabled[k] >= 3 && (page == 1 ? mode > 0 : mode == 2 || mode == 4 || mode == 6 || mode == 7))
					{
						items.Add(k);
					}
				}
			}
			if (page == 3)
			{
				items.Sort((p, q) => CallHumanKokudaka(q) - CallHumanKokudaka(p));
			}
			if (page == 4)
			{
				items.Sort((p, q) => CallBillKokudaka(q) - CallBillKokudaka(p));
			}
			ListMax = page >= 3 ? Math.Min(10, items.Count) : items.Count;
			items.CopyTo(0, List, 0, ListMax);
		}

		/// <summary>Writes the town's state, field by field, to the save file.</summary>
		public static void SaveTown()
		{
			Dictionary<string, object> state = new Dictionary<string, object>();
			foreach (FieldInfo f in StateFields())
			{
				state[f.Name] = f.GetValue(null);
			}
			File.WriteAllText(SAVE_FILE, JsonSerializer.Serialize(state));
		}

		public static void DeleteSave()
		{
			File.Delete(SAVE_FILE);
		}
	}
}
