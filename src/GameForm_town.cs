using System;
using System.Collections.Generic;
using System.Reflection;
using kairo.unity.ui;
using kairo.unity.util;

namespace form
{
	/// <summary>The new town and the members the residents' tick stands on.</summary>
	public partial class GameForm
	{
		private const int STAY_TIME = 60;
		private const int MEET_TIME = 100;
		private const int CHANGE_TIME = 10;
		private const int WEEK_TICKS = 300;

		public static short[] ObjecFuki = new short[HMAX + BMAX];
		public static int[] ObjecFukiValue = new int[HMAX + BMAX];
		public static short[] ObjecFukiTime = new short[HMAX + BMAX];

		/// <summary>The host pushes a new GameForm: it sets up a new town.</summary>
		public GameForm()
		{
			NewTown();
		}

		/// <summary>The town's state: every static field but the constants, tables and images.</summary>
		private static IEnumerable<FieldInfo> StateFields()
		{
			foreach (FieldInfo f in typeof(GameForm).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (!f.IsInitOnly && !f.IsLiteral && f.FieldType != typeof(Random) && f.FieldType != typeof(Image) && f.FieldType != typeof(Image[]))
				{
					yield return f;
				}
			}
		}

		/// <summary>Clears every array and number of the town, then loads the new town's data.</summary>
		public static void NewTown()
		{
			foreach (FieldInfo f in StateFields())
			{
				if (f.GetValue(null) is Array[] rows)
				{
					foreach (Array row in rows)
					{
						Array.Clear(row);
					}
				}
				else if (f.GetValue(null) is Array array)
				{
					Array.Clear(array);
				}
				else
				{
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				}
			}
			random_ = new Random();
			TownData.Load();
		}

		/// <summary>One tick of the town: the residents, then meet-ups, research, kokudaka and time.</summary>
		public void Tick()
		{
			RunHumanMove();
			for (int m = 0; m < MeetEnabled.Length; m++)
			{
				if (MeetEnabled[m] == 1 && MeetTime[m] > 0 && (MeetTime[m] == 999 || ++MeetTime[m] > MEET_TIME))
				{
					EndMeet(m);
				}
			}
			for (int k = 0; k < KentikuMax; k++)
			{
				if (KentikuTimeKenkyu[k] > 0 && ++KentikuTimeKenkyu[k] >= KentikuMaxKenkyu)
				{
					KentikuTimeKenkyu[k] = 0;
					KentikuLevel[k]++;
				}
			}
			for (int o = 0; o < ObjecFukiTime.Length; o++)
			{
				if (ObjecFukiTime[o] > 0)
				{
					ObjecFukiTime[o]--;
				}
			}
			CallTownKokudaka();
			if (++TimeCount >= WEEK_TICKS)
			{
				TimeCount = 0;
				TimeDay++;
			}
		}

		/// <summary>Members idle, the place and the slot free.</summary>
		private static void EndMeet(int m)
		{
			for (int i = 0; i < MeetHumanMax[m]; i++)
			{
				int a = MeetHumanMaxList[m][i];
				HumanMode[a] = 0;
				HumanGoMeet[a] = -1;
				HumanMeetHost[a] = 0;
			}
			BillMeet[MeetBill[m]] = 0;
			MeetEnabled[m] = 0;
			MeetTime[m] = 0;
		}

		public static int Rndm(int n)
		{
			return random_.Next(n);
		}

		public static int Distan(int x1, int y1, int x2, int y2)
		{
			return (int)Math.Sqrt((double)(x2 - x1) * (x2 - x1) + (double)(y2 - y1) * (y2 - y1));
		}

		/// <summary>Degrees 0..359: stepping x by cos and y by -sin heads from the first point to the second.</summary>
		public static int Atan2(int x1, int y1, int x2, int y2)
		{
			int deg = (int)Math.Round(Math.Atan2(y1 - y2, x2 - x1) * 180 / Math.PI);
			return (deg + 360) % 360;
		}

		/// <summary>
		/// The shortest path over cells through road cells (the two ends may be any cell); its length
		/// in cells, or -1 (also from a cell to itself: a route has at least the cell in front of the
		/// goal and the goal). With write 1 the cell centres become resident a's route.
		/// </summary>
		public static int SerchRoad(int a, int sx, int sy, int gx, int gy, int write, int p6, int p7)
		{
			if (sx == gx && sy == gy)
			{
				return -1;
			}
			int[][] from = new int[MapMaxX][];
			for (int x = 0; x < MapMaxX; x++)
			{
				from[x] = new int[MapMaxY];
				Array.Fill(from[x], -1);
			}
			Queue<int> open = new Queue<int>();
			from[sx][sy] = sx * MapMaxY + sy;
			open.Enqueue(sx * MapMaxY + sy);
			int[] dx = { 0, 1, 0, -1 };
			int[] dy = { -1, 0, 1, 0 };
			while (open.Count > 0 && from[gx][gy] < 0)
			{
				int cell = open.Dequeue();
				for (int d = 0; d < 4; d++)
				{
					int nx = cell / MapMaxY + dx[d];
					int ny = cell % MapMaxY + dy[d];
					if (nx >= 0 && ny >= 0 && nx < MapMaxX && ny < MapMaxY && from[nx][ny] < 0 && (MapIndex[nx][ny] == 1 || (nx == gx && ny == gy)))
					{
						from[nx][ny] = cell;
						open.Enqueue(nx * MapMaxY + ny);
					}
				}
			}
			if (from[gx][gy] < 0)
			{
				return -1;
			}
			List<int> path = new List<int> { gx * MapMaxY + gy };
			while (path[0] != sx * MapMaxY + sy)
			{
				path.Insert(0, from[path[0] / MapMaxY][path[0] % MapMaxY]);
			}
			if (path.Count > ROUTE - 1)
			{
				return -1;
			}
			if (write == 1)
			{
				for (int i = 0; i < path.Count; i++)
				{
					HumanPX[a][i] = (short)(path[i] / MapMaxY * 600 + 300);
					HumanPY[a][i] = (short)(path[i] % MapMaxY * 600 + 300);
				}
				HumanPMax[a] = (sbyte)path.Count;
				HumanPNow[a] = 0;
				// The side the building is entered from turns the queue's offsets (1 north, 2 east, 3 south, 4 west).
				if (path.Count >= 2)
				{
					int px = path[path.Count - 2] / MapMaxY - gx;
					int py = path[path.Count - 2] % MapMaxY - gy;
					HumanNarabuDirec[a] = (sbyte)(py < 0 ? 1 : px > 0 ? 2 : py > 0 ? 3 : 4);
				}
			}
			return path.Count;
		}

		/// <summary>1 when the resident owns a vehicle.</summary>
		public static int HumanRoadMode(int a)
		{
			return HumanHaveCar[a][1] == 1 || HumanHaveCar[a][2] == 1 || HumanHaveCar[a][3] == 1 ? 1 : 0;
		}

		/// <summary>Four rising route-length limits from the resident's first parameter.</summary>
		public static int SubHumanWalk(int a, int i)
		{
			return (10 + ZyuminParaNow_(HumanZyumin[a], 0) / 10) * (i + 1);
		}

		/// <summary>After a short time the resident boards the booked vehicle (0 gets off).</summary>
		public static void SetChangeCar(int a)
		{
			if (HumanChangeTime[a] > 0 && ++HumanChangeTime[a] > CHANGE_TIME)
			{
				HumanCarIndex[a] = HumanCarYoyaku[a];
				HumanChangeTime[a] = 0;
			}
		}

		/// <summary>A bus or train rider gets off at the last point.</summary>
		public static void CheckGetOff(int a)
		{
			if (HumanCarIndex[a] >= 2 && HumanCarIndex[a] <= 4 && HumanPNow[a] >= HumanPMax[a] - 1)
			{
				HumanCarIndex[a] = 0;
			}
		}

		/// <summary>On arrival the price is paid; during the stay it counts; at its end the resident is idle.</summary>
		public static void HumanAction(int a)
		{
			int b = HumanBill[a];
			if (HumanMode[a] == 1)
			{
				if (HumanTanka[a] > 0)
				{
					HumanChokin[a] -= HumanTanka[a];
					BillRieki[b] += HumanTanka[a];
					BillRaikyaku[b]++;
					Calcu(HumanTanka[a], KentikuFormX[BillKentiku[b]]);
					CallFuki(4, 0, HumanTanka[a], 0, BillObjec[b]);
				}
				HumanActionTime[a] = 0;
			}
			else if (++HumanActionTime[a] > STAY_TIME)
			{
				HumanActionTime[a] = 0;
				HumanMode[a] = 0;
			}
		}

		/// <summary>Leaving a building frees the queue number and the place; those behind move up.</summary>
		public static void CallHumanNarabuUp(int a)
		{
			int b = HumanBill[a];
			if (b < 0)
			{
				return;
			}
			if (HumanBillWaitCount[a] > 0)
			{
				for (int i = 0; i < HumanMax; i++)
				{
					if (i != a && HumanBill[i] == b && HumanBillWaitCount[i] > 0 && HumanNarabuIndex[i] > HumanNarabuIndex[a])
					{
						HumanNarabuIndex[i]--;
					}
				}
				HumanBillWaitCount[a] = 0;
				BillWaitMax[b]--;
			}
			if ((HumanLastPX[a] != 0 || HumanLastPY[a] != 0) && BillInNow[b] > 0)
			{
				BillInNow[b]--;
			}
		}

		/// <summary>Puts the resident at home, idle.</summary>
		public static void BackToHome(int a)
		{
			CallHumanNarabuUp(a);
			HumanX[a] = (short)(BillPointX[HumanHome[a]] * 600 + 300);
			HumanY[a] = (short)(BillPointY[HumanHome[a]] * 600 + 300);
			HumanLastPX[a] = 0;
			HumanLastPY[a] = 0;
			HumanBill[a] = -1;
			HumanMode[a] = 0;
			HumanPMax[a] = 0;
			HumanPNow[a] = 0;
			HumanCarIndex[a] = 0;
			HumanRoadCancel[a] = 0;
			ObjecVisible[HumanObjec[a]] = 0;
		}

		/// <summary>The highest price of building b's kind, raised by its research level.</summary>
		public static int CallHanbai(int mode, int b)
		{
			int k = BillKentiku[b];
			return KentikuHanbai[k][1] + KentikuLevel[k] - 1;
		}

		/// <summary>A bubble over an object for a number of ticks.</summary>
		public static void CallFuki(int kind, int index, int value, int time, int objec)
		{
			ObjecFuki[objec] = (short)(kind * 100 + index);
			ObjecFukiValue[objec] = value;
			ObjecFukiTime[objec] = (short)(time > 0 ? time : 30);
		}

		/// <summary>Queues an event once; event 10 ends that tour.</summary>
		public static void AddEvent(int type, int p1, int p2)
		{
			for (int i = 0; i < EventQueueMax; i++)
			{
				if (EventQueue[i][0] == type && EventQueue[i][1] == p1 && EventQueue[i][2] == p2)
				{
					return;
				}
			}
			if (EventQueueMax < EventQueue.Length)
			{
				EventQueue[EventQueueMax][0] = type;
				EventQueue[EventQueueMax][1] = p1;
				EventQueue[EventQueueMax][2] = p2;
				EventQueueMax++;
			}
			if (type == 10 && HumanGyoretu[p1] >= 0)
			{
				short[] members = GyoretuHuman[HumanGyoretu[p1]];
				for (int i = 0; i < members.Length; i++)
				{
					if (members[i] >= 0)
					{
						HumanGyoretu[members[i]] = -1;
						members[i] = -1;
					}
				}
			}
		}

		/// <summary>Turns building b into kind k and moves it between the per-point lists.</summary>
		public static void SimChange(int b, int k)
		{
			int point = KentikuPoint[BillKentiku[b]];
			int[] list = KaishaPList[point];
			int n = Array.IndexOf(list, b, 0, KaishaPListMax[point]);
			if (n >= 0)
			{
				Array.Copy(list, n + 1, list, n, list.Length - n - 1);
				KaishaPListMax[point]--;
			}
			BillKentiku[b] = (short)k;
			BillInMax[b] = KentikuInMax[k];
			KaishaPList[KentikuPoint[k]][KaishaPListMax[KentikuPoint[k]]++] = b;
		}

		/// <summary>Adds to the funds.</summary>
		public static void Calcu(int v, int tab)
		{
			Shikin += v;
		}

		/// <summary>The height of the resident's cell in pixels.</summary>
		public static int TakasaY(int a)
		{
			return -(MapTakasa[HumanX[a] / 600][HumanY[a] / 600] / 20 * 2);
		}

		public static int ZyuminParaNow_(int z, int i)
		{
			return ZyuminPara[z][i];
		}

		public static void Print(string text)
		{
			Log.Info(text, null);
		}

		/// <summary>A resident's kokudaka: the home's and a tenth of the savings.</summary>
		public static int CallHumanKokudaka(int a)
		{
			return KentikuKokudaka[BillKentiku[HumanHome[a]]] + HumanChokin[a] / 10;
		}

		/// <summary>A building's kokudaka: its kind's, raised by level, and a tenth of its profit.</summary>
		public static int CallBillKokudaka(int b)
		{
			return KentikuKokudaka[BillKentiku[b]] * KentikuLevel[BillKentiku[b]] + Math.Max(0, BillRieki[b]) / 10;
		}

		/// <summary>The parts: base and castle, residents, shops and facilities, plants, crafts; and their sum.</summary>
		public static void CallTownKokudaka()
		{
			Array.Clear(TownListKokudaka);
			TownListKokudaka[0] = TownBaseKokudaka;
			for (int b = 0; b < BillMax; b++)
			{
				BillKokudaka[b] = CallBillKokudaka(b);
				int k = BillKentiku[b];
				if (BillEnabled[b] > 0 && KentikuMode[k] != 1)
				{
					TownListKokudaka[KentikuPoint[k] == 26 ? 0 : KentikuFormX[k] == 0 ? 3 : 2] += BillKokudaka[b];
				}
			}
			for (int a = 0; a < HumanMax; a++)
			{
				if (HumanEnabled[a] > 0 && HumanHome[a] >= 0)
				{
					TownListKokudaka[1] += CallHumanKokudaka(a);
				}
			}
			for (int i = 0; i < KougeiMax; i++)
			{
				if (KougeiEnabled[i] >= 3)
				{
					TownListKokudaka[4] += 10;
				}
			}
			TownKokudaka = 0;
			foreach (int part in TownListKokudaka)
			{
				TownKokudaka += part;
			}
		}

	}
}
