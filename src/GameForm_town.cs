using System;

namespace form
{
	public partial class GameForm
	{
		public static int Rndm(int n) { throw new NotImplementedException("issue 3: the town runs"); }
		public static int Distan(int x1, int y1, int x2, int y2) { throw new NotImplementedException("issue 3: the town runs"); }
		public static int Atan2(int x1, int y1, int x2, int y2) { throw new NotImplementedException("issue 3: the town runs"); }
		public static int SerchRoad(int a, int sx, int sy, int gx, int gy, int write, int p6, int p7) { throw new NotImplementedException("issue 3: the town runs"); }
		public static int HumanRoadMode(int a) { throw new NotImplementedException("issue 3: the town runs"); }
		public static int SubHumanWalk(int a, int i) { throw new NotImplementedException("issue 3: the town runs"); }
		public static void SetChangeCar(int a) { throw new NotImplementedException("issue 3: the town runs"); }
		public static void CheckGetOff(int a) { throw new NotImplementedException("issue 3: the town runs"); }
		public static void HumanAction(int a) { throw new NotImplementedException("issue 3: the town runs"); }
		public static void CallHumanNarabuUp(int a) { throw new NotImplementedException("issue 3: the town runs"); }
		public static void BackToHome(int a) { throw new NotImplementedException("issue 3: the town runs"); }
		public static int CallHanbai(int mode, int b) { throw new NotImplementedException("issue 3: the town runs"); }
		public static void CallFuki(int kind, int index, int value, int time, int objec) { throw new NotImplementedException("issue 3: the town runs"); }
		public static void AddEvent(int type, int p1, int p2) { throw new NotImplementedException("issue 3: the town runs"); }
		public static void SimChange(int b, int k) { throw new NotImplementedException("issue 3: the town runs"); }
		public static void Calcu(int v, int tab) { throw new NotImplementedException("issue 3: the town runs"); }
		public static int TakasaY(int a) { throw new NotImplementedException("issue 3: the town runs"); }
		public static int ZyuminParaNow_(int z, int i) { throw new NotImplementedException("issue 3: the town runs"); }
		public static void Print(string text) { throw new NotImplementedException("issue 3: the town runs"); }

		public override bool Update() { throw new NotImplementedException("issue 3: the town runs"); }
	}
}
