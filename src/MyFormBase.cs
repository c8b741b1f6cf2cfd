using kairo.unity.form;
using kairo.unity.ui;
using main;

namespace form
{
	/// <summary>The project's form base over the engine's form: shared constants, dialog state and text helpers.</summary>
	public class MyFormBase : Form
	{
		public const int TYPE_SAVE_MENU = 12;

		protected AppData apdat_ = AppData.Instance;
		public int type_;
		public int select_;
		public int scrollValue_;
		public string[] selectButtons_;
		public int result_;
		public int value1_;
		public MyFormBase dialog_;
		public int loopCounter_;

		/// <summary>Puts args[i] for &lt;i&gt;; an empty format with one argument gives that argument.</summary>
		public static string LT(string format, params object[] args)
		{
			if (format.Length == 0 && args.Length == 1)
			{
				return "" + args[0];
			}
			for (int i = 0; i < args.Length; i++)
			{
				format = format.Replace("<" + i + ">", "" + args[i]);
			}
			return format;
		}

		public static string YEN(string unit, long n)
		{
			return n + unit;
		}

		public static string YEN(long n)
		{
			return YEN("両", n);
		}

		public static bool Jp()
		{
			return true;
		}

		/// <summary>A font of the spec's first number; the other fields shift text for other languages.</summary>
		public Font LF(string spec)
		{
			string size = spec.Split(',')[0];
			return new Font(size.Length > 0 ? int.Parse(size) : 12);
		}
	}
}
