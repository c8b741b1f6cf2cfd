/*
 * Holds the whole town as static parallel arrays, one array per attribute, indexed by resident,
 * building, building kind, map cell or overlay slot, so GameForm's tick and SubForm's drawing read
 * and write the same storage without passing objects. Capacities come from HMAX, BMAX, KMAX, PMAX
 * and ROUTE, while counters such as HumanMax, BillMax and KentikuMax say how much of each array is
 * in use. Records point at each other by plain indices: a resident reaches its kind through
 * HumanZyumin and its home through HumanHome, a building reaches its kind through BillKentiku, and
 * a kind reaches a KaishaPList row through KentikuPoint. Two private helpers build the jagged
 * arrays and the fixed-point sine and cosine tables during static initialisation.
 */
using System;
using kairo.unity.ui;

namespace form
{
	/// <summary>
	/// The town: all game state is static, so the overlay (SubForm) and the tick share it. A new
	/// GameForm sets up a new town; its Update runs one tick a frame while no overlay is open.
	/// </summary>
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// SubForm's minimap registers its drag area as VIEW_W wide and VIEW_H + 23 tall.
		/// </summary>
		public const int VIEW_W = 240;
		public const int VIEW_H = 240;
		// Snap radii: a walker on the 40 grid stands at most 20 off a cell centre on each axis; the
		// vehicles' steps (58, 76) land within 40 of it.
		public const int HumanWidthDistan = 30;
		public const int HumanCarDistan = 40;
		/// <summary>
		/// HMAX, BMAX and KMAX size every per-resident, per-building and per-kind array below, so
		/// HumanMax, BillMax and KentikuMax must stay at or below them or the counting loops index
		/// past the end.
		/// </summary>
		public const int HMAX = 32;
		public const int BMAX = 64;
		public const int KMAX = 32;
		/// <summary>
		/// PMAX sizes KentikuPointIndex and the rows of KaishaPList; SubForm reaches those rows
		/// through KentikuPoint[kind], so every KentikuPoint value must lie in 0..PMAX-1.
		/// </summary>
		public const int PMAX = 160;
		/// <summary>
		/// ROUTE is the number of route points each resident keeps in HumanPX and HumanPY; the
		/// cursor HumanPNow is an sbyte, whose range 0..127 covers exactly the indices 0..ROUTE-1.
		/// </summary>
		public const int ROUTE = 128;

		/// <summary>
		/// Created once with the class, so every GameForm instance shares this one generator.
		/// </summary>
		public static Random random_ = new Random();

		// Residents.
		public static int HumanMax;
		/// <summary>
		/// Slots run 0..HumanMax-1; loops skip a slot whose HumanEnabled is not positive, so a
		/// vacant slot can sit inside the range.
		/// </summary>
		public static sbyte[] HumanEnabled = new sbyte[HMAX];
		public static short[] HumanX = new short[HMAX];
		public static short[] HumanY = new short[HMAX];
		public static short[] HumanZX = new short[HMAX];
		public static short[] HumanZY = new short[HMAX];
		public static short[] HumanLastPX = new short[HMAX];
		public static short[] HumanLastPY = new short[HMAX];
		/// <summary>
		/// HumanPX[h][i] and HumanPY[h][i] are point i of resident h's route; each resident gets
		/// its own ROUTE-long row.
		/// </summary>
		public static short[][] HumanPX = Jagged<short>(HMAX, ROUTE);
		public static short[][] HumanPY = Jagged<short>(HMAX, ROUTE);
		public static sbyte[] HumanPNow = new sbyte[HMAX];
		public static sbyte[] HumanPMax = new sbyte[HMAX];
		/// <summary>
		/// A building index; a negative value means no home, and the list and summary screens then
		/// show "--" or skip the resident instead of indexing BillKentiku with it.
		/// </summary>
		public static short[] HumanHome = new short[HMAX];
		public static short[] HumanBill = new short[HMAX];
		public static short[] HumanNextBill = new short[HMAX];
		public static short[] HumanZyumin = new short[HMAX];
		public static short[] HumanObjec = new short[HMAX];
		public static sbyte[] HumanMode = new sbyte[HMAX];
		public static short[] HumanTime = new short[HMAX];
		public static short[] HumanStop = new short[HMAX];
		public static short[] HumanMeetWait = new short[HMAX];
		public static short[] HumanHeartTime = new short[HMAX];
		public static short[] HumanChangeTime = new short[HMAX];
		/// <summary>
		/// HumanHaveCar below gives each resident eight sbyte entries.
		/// </summary>
		public static sbyte[] HumanCarIndex = new sbyte[HMAX];
		public static sbyte[] HumanCarYoyaku = new sbyte[HMAX];
		public static short[] HumanCarCount = new short[HMAX];
		public static sbyte[][] HumanHaveCar = Jagged<sbyte>(HMAX, 8);
		public static sbyte[] HumanJobIndex = new sbyte[HMAX];
		public static int[] HumanChokin = new int[HMAX];
		public static int[] HumanTanka = new int[HMAX];
		public static short[] HumanGoMeet = new short[HMAX];
		public static sbyte[] HumanMeetHost = new sbyte[HMAX];
		public static sbyte[] HumanGyoretu = new sbyte[HMAX];
		public static short[] HumanRoadCancel = new short[HMAX];
		public static short[] HumanBackTime = new short[HMAX];
		public static short[] HumanWalkLong = new short[HMAX];
		public static short[] HumanGoalLong = new short[HMAX];
		public static sbyte[] HumanGoTime = new sbyte[HMAX];
		public static sbyte[] HumanNarabuNon = new sbyte[HMAX];
		public static sbyte[] HumanNarabuLock = new sbyte[HMAX];
		public static short[] HumanNarabuIndex = new short[HMAX];
		public static sbyte[] HumanNarabuDirec = new sbyte[HMAX];
		public static short[] HumanBillWaitCount = new short[HMAX];
		public static sbyte[] HumanActionMode = new sbyte[HMAX];
		public static short[] HumanActionTime = new short[HMAX];
		public static short[] HumanBillMax = new short[HMAX];
		public static sbyte[] HumanBillMode = new sbyte[HMAX];
		public static short[] HumanBillData = new short[HMAX];
		public static short[] HumanDegree = new short[HMAX];
		public static short[] HumanAnime = new short[HMAX];
		public static short[] HumanTempAnime = new short[HMAX];
		public static short[][] HumanAverageX = Jagged<short>(HMAX, 4);
		public static short[][] HumanAverageY = Jagged<short>(HMAX, 4);
		public static int[] HumanFace = new int[HMAX];
		public static int[] HumanFireNow = new int[HMAX];

		// Resident kinds (one a resident) and their parameters.
		public static string[] ZyuminName = new string[HMAX];
		public static short[] ZyuminPoint = new short[HMAX];
		/// <summary>
		/// These kind arrays are indexed by HumanZyumin[h], not by h; ZyuminJobLevel[z][j] is read
		/// with j = HumanJobIndex[h], so jobs run 0..4, matching the five entries of JobName.
		/// </summary>
		public static sbyte[][] ZyuminJobLevel = Jagged<sbyte>(HMAX, 5);
		public static short[][] ZyuminPara = Jagged<short>(HMAX, 4);

		// Buildings.
		public static int BillMax;
		/// <summary>
		/// Building slots run 0..BillMax-1, and a slot counts only while BillEnabled is positive.
		/// </summary>
		public static sbyte[] BillEnabled = new sbyte[BMAX];
		/// <summary>
		/// The building's kind index, used everywhere to reach KentikuMode, KentikuName and the
		/// other Kentiku arrays.
		/// </summary>
		public static short[] BillKentiku = new short[BMAX];
		/// <summary>
		/// Map cell coordinates; the minimap indexes MapTakasa[BillPointX][BillPointY] with them,
		/// so they must stay below MapMaxX and MapMaxY.
		/// </summary>
		public static short[] BillPointX = new short[BMAX];
		public static short[] BillPointY = new short[BMAX];
		public static string[] BillName = new string[BMAX];
		public static sbyte[] BillKouzi = new sbyte[BMAX];
		public static sbyte[] BillKaziMode = new sbyte[BMAX];
		public static sbyte[] BillMeet = new sbyte[BMAX];
		public static short[] BillMast = new short[BMAX];
		public static short[] BillObjec = new short[BMAX];
		public static short[] BillInMax = new short[BMAX];
		public static short[] BillInNow = new short[BMAX];
		public static short[] BillWaitMax = new short[BMAX];
		/// <summary>
		/// Signed profit; the list screen sums it per kind and draws a negative sum in red.
		/// </summary>
		public static int[] BillRieki = new int[BMAX];
		public static int[] BillRaikyaku = new int[BMAX];
		public static int[] BillKokudaka = new int[BMAX];

		// Building kinds.
		public static int KentikuMax;
		public static int KentikuIndex;
		public const int KentikuMaxKenkyu = 180;
		public static string[] KentikuName = new string[KMAX];
		/// <summary>
		/// SubForm sorts kinds by this value: residents count only in homes whose kind has mode 1,
		/// mode 4 buildings get a minimap marker, and modes 1, 4 and 5 stay out of the best-shop
		/// figure.
		/// </summary>
		public static int[] KentikuMode = new int[KMAX];
		/// <summary>
		/// Maps a kind to its row in KaishaPList and KaishaPListMax.
		/// </summary>
		public static short[] KentikuPoint = new short[KMAX];
		public static sbyte[] KentikuFormX = new sbyte[KMAX];
		public static int[] KentikuGraph = new int[KMAX];
		/// <summary>
		/// A kind counts in the summary screen only once this reaches 3 or more.
		/// </summary>
		public static sbyte[] KentikuEnabled = new sbyte[KMAX];
		public static int[] KentikuBillMax = new int[KMAX];
		public static short[][] KentikuHanbai = Jagged<short>(KMAX, 2);
		public static short[] KentikuInMax = new short[KMAX];
		public static sbyte[] KentikuLook = new sbyte[KMAX];
		public static sbyte[] KentikuNukemiti = new sbyte[KMAX];
		public static int[] KentikuAisyo = new int[KMAX];
		public static int[] KentikuIzihi = new int[KMAX];
		public static int[] KentikuKakaku = new int[KMAX];
		public static int[] KentikuKokudaka = new int[KMAX];
		public static short[][] KentikuKenkyu = Jagged<short>(KMAX, 5);
		public static int[] KentikuLevel = new int[KMAX];
		public static int[] KentikuTimeKenkyu = new int[KMAX];
		public static int[] KentikuZX = new int[KMAX];
		public static int[] KentikuZY = new int[KMAX];
		public static int[] KentikuHX = new int[KMAX];
		public static int[] KentikuHY = new int[KMAX];
		public static short[][] KentikuShort = Jagged<short>(KMAX, 2);
		public static short[] KentikuPointIndex = new short[PMAX];
		/// <summary>
		/// KaishaPList[p] holds up to BMAX building indices, of which the first KaishaPListMax[p]
		/// are valid; a kind whose KentikuPoint is 5 with KaishaPListMax[5] = 2 has its buildings
		/// at KaishaPList[5][0] and KaishaPList[5][1].
		/// </summary>
		public static int[][] KaishaPList = Jagged<int>(PMAX, BMAX);
		public static int[] KaishaPListMax = new int[PMAX];

		// Meet-ups, tour groups and trips.
		public static int MeetIndex;
		public static sbyte[] MeetEnabled = new sbyte[8];
		public static sbyte[] MeetMode = new sbyte[8];
		public static short[] MeetTime = new short[8];
		public static sbyte[] MeetFirstTime = new sbyte[8];
		public static int[] MeetBill = new int[8];
		public static sbyte[] MeetNextKigae = new sbyte[8];
		public static short[] MeetHumanMax = new short[8];
		public static short[] MeetHumanNow = new short[8];
		public static short[][] MeetHumanMaxList = Jagged<short>(8, 4);
		public static short[][] MeetHumanNowList = Jagged<short>(8, 4);
		/// <summary>
		/// Room for ten entries per resident: HMAX * 10 = 320.
		/// </summary>
		public static short[] MeetList = new short[HMAX * 10];
		public static int MeetListMax;
		public static short[][] GyoretuHuman = Jagged<short>(4, 4);
		public static short[] GyoretuRyoko = new short[4];
		/// <summary>
		/// Four groups of 64 positions each, with matching visibility and animation rows.
		/// </summary>
		public static short[][] GyoretuX = Jagged<short>(4, 64);
		public static short[][] GyoretuY = Jagged<short>(4, 64);
		public static sbyte[][] GyoretuVisible = Jagged<sbyte>(4, 64);
		public static short[][] GyoretuAnime = Jagged<short>(4, 64);
		public static int[] RyokoDay = new int[4];
		public static int[] RyokoZyuminMax = new int[4];

		// Objects on the map (the sprites a renderer would draw).
		public static short[] ObjecX = new short[HMAX + BMAX];
		/// <summary>
		/// One slot per resident and per building: HMAX + BMAX = 96.
		/// </summary>
		public static short[] ObjecY = new short[HMAX + BMAX];
		public static short[] ObjecWX = new short[HMAX + BMAX];
		public static short[] ObjecWY = new short[HMAX + BMAX];
		public static short[] ObjecSY = new short[HMAX + BMAX];
		public static short[] ObjecTakasa = new short[HMAX + BMAX];
		public static sbyte[] ObjecVisible = new sbyte[HMAX + BMAX];

		// The map: cells of 600 world units.
		public static int MapMaxX;
		/// <summary>
		/// MapMaxX and MapMaxY give the part of the 24 by 24 grids in use and must not exceed 24;
		/// cells are indexed [x][y].
		/// </summary>
		public static int MapMaxY;
		public static sbyte[][] MapIndex = Jagged<sbyte>(24, 24);
		public static short[][] MapData = Jagged<short>(24, 24);
		/// <summary>
		/// Heights are read in steps of 20: height / 20 picks the sprite row and raises the tile 2
		/// pixels per step, so a height of 40 gives sprite row 8 and a lift of 4.
		/// </summary>
		public static short[][] MapTakasa = Jagged<short>(24, 24);
		public static short[][] MapTakasaNow = Jagged<short>(24, 24);
		public static sbyte[][] MapTakasaNow2 = Jagged<sbyte>(24, 24);
		public static sbyte[][] MapImage = Jagged<sbyte>(24, 24);
		public static sbyte[][] MapTyuu = Jagged<sbyte>(24, 24);
		public static string[] MapFieldName = new string[4];
		public static int MapFieldIndex;

		// The town, research, events and time.
		public static string TownName;
		public static int TownStar;
		/// <summary>
		/// Read with TownStar - 1, so TownStar runs 1..5.
		/// </summary>
		public static string[] StarName = new string[5];
		public static int[] TownRank = new int[1];
		public static int TownKokudaka;
		public static int TownBaseKokudaka;
		/// <summary>
		/// Five parts of the town total, drawn one per row on the details screen with TownKokudaka
		/// beneath them.
		/// </summary>
		public static int[] TownListKokudaka = new int[5];
		public static int TownHisyoGraph;
		public static int Shikin;
		public static int[] KenkyuPoint = new int[4];
		public static string[] KenkyuName = new string[4];
		public static int KenkyuNoTime;
		public static int KenkyuNoIndex;
		public static string[] JobName = new string[5];
		public static string[] ParaName = new string[4];
		public static int SenmonMax;
		public static int[] SenmonPointList = new int[8];
		public static int KougeiMax;
		public static int[] KougeiEnabled = new int[8];
		public static short[] EventCall = new short[64];
		public static sbyte[] NewsTalk = new sbyte[128];
		public static string[] EventLine = new string[64];
		public static int[][] EventQueue = Jagged<int>(16, 3);
		public static int EventQueueMax;
		public static int TimeDay;
		public static int TimeCount;
		public static int UseLevel;
		public static int SoundBGM;
		public static string[] SlotName = new string[3];
		/// <summary>
		/// Counts weeks: four to a month, 48 to a year; 53 shows as year 2, month 2, week 2.
		/// </summary>
		public static int[] SlotTimeDay = new int[3];
		public static int DebugCode;
		public static int DebugSubCode;
		public static int[] TList = new int[256];
		public static int TListMax;

		// The overlay's state.
		public static int ModeMenu;
		public static int ModeForm;
		public static int ModeFormZenkai;
		public static int ModeCaption;
		public static int[] MenuTime = new int[2];
		public static int[] MenuNew = new int[6];
		public static int MenuSubY;
		public static int MenuSubTime;
		public static int FormX;
		public static int FormY;
		public static int StatusX;
		public static int StatusY;
		public static int FormPageNow;
		public static int FormPageMax;
		public static int FormTime;
		public static int YesNoX;
		public static int EventYesNo;
		/// <summary>
		/// Rows of the current list page; what each entry indexes (resident, kind or building)
		/// depends on FormPageNow, and ListMax is how many are valid.
		/// </summary>
		public static int[] List = new int[BMAX];
		public static int ListMax;
		public static int KaiwaTime;
		public static int KaiwaPage;
		/// <summary>
		/// Eight lines, read four to a page, so KaiwaPage can only be 0 or 1.
		/// </summary>
		public static string[] KaiwaLine = new string[8];
		public static string KaiwaName;
		public static int KaiwaFaceG;
		public static int KaiwaBodyG;
		public static string SoftLabelTemp1;
		public static string SoftLabelTemp2;
		/// <summary>
		/// Frame counter behind the cursor jiggle, prompt blink and walk cycles.
		/// </summary>
		public static int KeyAnimeT;
		public static int KeyAnimeMain;
		public static int KeyAnimeBird;
		public static int PointerMode;
		public static int PointerX;
		public static int PointerY;
		public static int CursorPointerX;
		public static int CursorPointerY;
		public static int CameraX;
		public static int CameraY;
		/// <summary>
		/// A percentage that divides the view size when the minimap draws the camera frame, so it
		/// must be nonzero then.
		/// </summary>
		public static int scale_;
		/// <summary>
		/// Frame offsets picked by KeyAnimeT / 6 % 4, giving a step cycle of 0, 1, 0, 2.
		/// </summary>
		public static readonly int[] WalkAnime = { 0, 1, 0, 2 };
		/// <summary>
		/// Sixteen vertical offsets between -2 and 2, read with &amp; 15 so any counter wraps into
		/// range.
		/// </summary>
		public static readonly int[] WalkY = { 0, 0, 1, 1, 2, 2, 1, 1, 0, 0, -1, -1, -2, -2, -1, -1 };

		// Images: blank placeholders of a size.
		public static Image imgMain = new Image(256, 256);
		public static Image imgInterface0 = new Image(256, 256);
		public static Image imgInterface2 = new Image(37, 235);
		public static Image imgDataIcon = new Image(128, 128);
		public static Image imgField = new Image(512, 128);
		public static Image imgNum = new Image(128, 16);
		public static Image imgSeason = new Image(256, 256);
		public static Image imgSeasonB = new Image(256, 256);
		public static Image[] imgRoad = { new Image(120, 58), new Image(120, 58) };
		/// <summary>
		/// Thirty-two references, each null until assigned.
		/// </summary>
		public static Image[] imgBill = new Image[32];

		// sin and cos of i * 1.5 degrees, times 256.
		public static readonly short[] sintbl = Table(Math.Sin);
		/// <summary>
		/// 240 entries at 1.5 degrees cover a full turn; costbl[0] is 256 and sintbl[60], at 90
		/// degrees, is also 256.
		/// </summary>
		public static readonly short[] costbl = Table(Math.Cos);

		/// <summary>
		/// Allocates the outer array and then each row, so every row is a distinct array of the
		/// given length and no row is null.
		/// </summary>
		private static T[][] Jagged<T>(int rows, int length)
		{
			T[][] array = new T[rows][];
			for (int i = 0; i < rows; i++)
			{
				array[i] = new T[length];
			}
			return array;
		}

		/// <summary>
		/// Applies f to 240 angles and stores the result as fixed point scaled by 256, rounded to
		/// the nearest integer.
		/// </summary>
		private static short[] Table(Func<double, double> f)
		{
			short[] table = new short[240];
			for (int i = 0; i < 240; i++)
			{
				// For i = 20 the angle is 30 degrees, so the sine entry is round(0.5 * 256) = 128.
				table[i] = (short)Math.Round(f(i * 1.5 * Math.PI / 180) * 256);
			}
			return table;
		}
	}
}
