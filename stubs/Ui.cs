// Stand-in for the engine's kairo.unity.ui (renderer, fonts, images, the key canvas).
// It draws nothing: Graphics keeps origin and clip and records each DrawString of the frame,
// so the host and the tests can read what a screen shows.
using System.Collections.Generic;
using kairo.unity.util;

namespace kairo.unity.ui
{
	public class Font
	{
		public int size_;

		public Font(int size)
		{
			size_ = size;
		}

		public int StringWidth(string text)
		{
			return text.Length * size_;
		}
	}

	/// <summary>A blank placeholder image of a size.</summary>
	public class Image
	{
		public int width;
		public int height;

		public Image(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>One string a paint drew, at its position after the origin.</summary>
	public class DrawnString
	{
		public string text;
		public float x;
		public float y;
	}

	public class Graphics
	{
		public readonly List<DrawnString> strings_ = new List<DrawnString>();
		private int originX_;
		private int originY_;
		private float[] clip_;
		private readonly Font font_ = new Font(12);

		/// <summary>Starts a new frame: no strings, origin 0, no clip.</summary>
		public void Reset()
		{
			strings_.Clear();
			originX_ = 0;
			originY_ = 0;
			clip_ = null;
		}

		public Font GetFont(string name = null) { return font_; }
		public int GetOriginX() { return originX_; }
		public int GetOriginY() { return originY_; }
		public void SetOrigin(int x, int y) { originX_ = x; originY_ = y; }
		public void SetClip(float x, float y, float w, float h) { clip_ = new float[] { x + originX_, y + originY_, w, h }; }
		public void ClearClip() { clip_ = null; }
		public void SetColor(int r, int g, int b) { }
		public void SetColor(int rgb) { }
		public static int GetColorOfRGB(int r, int g, int b) { return (r << 16) | (g << 8) | b; }
		public void SetRenderMode(int mode, int src, int dst) { }
		public void FillRect(float x, float y, float w, float h) { }
		public void DrawRect(float x, float y, float w, float h) { }
		public void DrawImage(Image image, float x, float y, int sx, int sy, int w, int h) { }
		public void DrawScaledImage(Image image, float x, float y, float w, float h, int sx, int sy, int sw, int sh) { }

		public void DrawString(string text, float x, float y, int anchor = 0)
		{
			strings_.Add(new DrawnString { text = text, x = x + originX_, y = y + originY_ });
		}

		public void DrawString(Font font, string text, float x, float y, int anchor = 0)
		{
			DrawString(text, x, y, anchor);
		}
	}

	/// <summary>Keys are bit masks 1 &lt;&lt; code; a click holds for the frame it was made in.</summary>
	public class Canvas
	{
		public const int KEY_LEFT = 1 << 16;
		public const int KEY_UP = 1 << 17;
		public const int KEY_RIGHT = 1 << 18;
		public const int KEY_DOWN = 1 << 19;
		public const int KEY_BUTTON1 = 1 << 20;
		public const int KEY_BUTTON2 = 1 << 22;

		private int keys_;
		private bool linearFilter_ = true;

		public void KeyClick(int key) { keys_ |= key; }
		public bool CheckKeyPulse(int key) { return (keys_ & key) != 0; }
		public bool CheckKeyRepeat(int key) { return (keys_ & key) != 0; }
		public bool CheckKeyState(int key) { return (keys_ & key) != 0; }
		public void ClearKeyBuffer() { keys_ = 0; }
		public void UpdateSoftLabel() { }
		public void SetLinearFilterEnable(bool enable) { linearFilter_ = enable; }
		public bool IsLinearFilterEnable() { return linearFilter_; }

		public static void OpenBrowser(string url)
		{
			Log.Info("OpenBrowser " + url, null);
		}
	}
}
