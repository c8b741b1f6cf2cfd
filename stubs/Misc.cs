// Stand-ins for small parts of the engine and its maker's framework: the offscreen image and
// sprites (kairo.unity.graphics), KairoMath, Log, Config and StringEx.
using System;
using System.Collections.Generic;
using kairo.unity.ui;

namespace kairo.unity.graphics
{
	public class OffscreenSize
	{
		public int width;
		public int height;
	}

	public class Offscreen
	{
		public Image Image;
		public bool IsEmpty { get { return Image == null; } }

		/// <summary>Runs the size and draw callbacks and hands back a placeholder image.</summary>
		public static Offscreen CreateOffscreen(Action<Graphics> draw, object option, Action<OffscreenSize> size, int flags)
		{
			OffscreenSize s = new OffscreenSize();
			size(s);
			draw(new Graphics());
			return new Offscreen { Image = new Image(s.width, s.height) };
		}
	}

	/// <summary>An animated sprite; its size is what a touch area made from it covers.</summary>
	public class Sprite
	{
		public int width = 16;
		public int height = 16;
		public int frame_;

		public void Frame() { frame_++; }
	}
}

namespace kairo.unity.math
{
	public static class KairoMath
	{
		public static bool CheckHitPointRect(int x, int y, int rx, int ry, int rw, int rh)
		{
			return x >= rx && x < rx + rw && y >= ry && y < ry + rh;
		}
	}
}

namespace kairo.unity.util
{
	/// <summary>Keeps what was logged; the sound and the browser only log what they were asked.</summary>
	public static class Log
	{
		public static readonly List<string> lines_ = new List<string>();

		public static void Info(string text, object detail)
		{
			lines_.Add(text);
		}
	}
}

namespace kairo.common.cfg
{
	public static class Config
	{
		public const bool DEBUG = false;
	}
}

namespace java.lang
{
	public static class StringEx
	{
		public static int Length(string text) { return text.Length; }
		public static string SubstringJ(string text, int start, int end) { return text.Substring(start, end - start); }
	}
}

namespace kairo.unity.util
{
	/// <summary>A growable list of points.</summary>
	public class Vector
	{
		private readonly List<object> items_ = new List<object>();

		public void RemoveAllElements() { items_.Clear(); }
		public int Size() { return items_.Count; }
	}
}

namespace kairo.unity.math
{
	public class Vector3
	{
		public float x;
		public float y;
		public float z;

		public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}
}
