// Stand-in for the engine's touch layer (kairo.unity.surface): areas registered while a form
// paints, and the dispatch of a tap or a drag to the top form.
using System.Collections.Generic;
using kairo.unity.form;
using kairo.unity.graphics;
using kairo.unity.ui;

namespace kairo.unity.surface
{
	public class TouchOption
	{
		public int[] scroll_;
		public bool drag_;

		public static TouchOption Create(int flag = 0) { return new TouchOption(); }
		public static TouchOption Create(int[] scroll) { return new TouchOption { scroll_ = scroll }; }
		public static TouchOption Drag(int x, int y) { return new TouchOption { drag_ = true }; }
		public TouchOption Margin(int left, int right, int top, int bottom) { return this; }
		public TouchOption Flag(int flag) { return this; }
	}

	public class TouchComponent
	{
		public int id;
		public long value;
		public int paintX;
		public int paintY;
		public int width;
		public int height;
		public TouchOption option;
	}

	public class TouchEvent
	{
		public const int TYPE_DOWN = 0;
		public const int TYPE_UP = 1;
		public const int TYPE_CLICK = 2;
		public const int TYPE_DRAG = 3;
		public const int TYPE_GRID_DRAG = 4;
		public const int TYPE_PINCH = 5;

		public int type;
		public TouchComponent component;
		public float x;
		public float y;
		public float dx;
		public float dy;
	}

	public class TouchEffect
	{
		public float vx_;
	}

	public class GameView
	{
		public const int TOUCH_DIRECT = 0x20000;
		public static GameView current_;
		public readonly List<TouchComponent> touches_ = new List<TouchComponent>();

		public int GetGameWidth() { return 240; }
		public int GetGameHeight() { return 240; }
		public int GetSideSoftWidth() { return 0; }
		// A touch here is dispatched whole (down to up) between two paints, so none is ever held while a form paints.
		public bool CheckFirstTouch(int id) { return false; }
		public TouchEffect AddEffect(int type, int x, int y, int direction, TouchComponent c) { return new TouchEffect(); }

		public TouchComponent GetComponent(int id, int value)
		{
			return touches_.FindLast(t => t.id == id && t.value == value);
		}

		public static void AddTouch(int id)
		{
			AddTouch(id, 20, null);
		}

		public static void AddTouch(int id, int value, TouchOption option)
		{
			Add(id, 0, 0, current_.GetGameWidth(), current_.GetGameHeight(), value, option);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option = null)
		{
			Add(id, x + g.GetOriginX(), y + g.GetOriginY(), w, h, value, option);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, Sprite sprite, int frame, int value, TouchOption option = null)
		{
			AddTouch(g, id, x, y, sprite.width, sprite.height, value, option);
		}

		private static void Add(int id, int x, int y, int w, int h, int value, TouchOption option)
		{
			current_.touches_.Add(new TouchComponent { id = id, value = value, paintX = x, paintY = y, width = w, height = h, option = option ?? new TouchOption() });
		}

		/// <summary>The area painted last under the point, or null.</summary>
		public TouchComponent Hit(int x, int y)
		{
			return touches_.FindLast(t => x >= t.paintX && x < t.paintX + t.width && y >= t.paintY && y < t.paintY + t.height);
		}

		/// <summary>DOWN, CLICK and UP to the top form; after a CLICK it accepts, the area's value.</summary>
		public void Tap(Form form, int x, int y)
		{
			TouchComponent c = Hit(x, y);
			if (c == null)
			{
				return;
			}
			Send(form, TouchEvent.TYPE_DOWN, c, x, y, 0, 0);
			if (Send(form, TouchEvent.TYPE_CLICK, c, x, y, 0, 0))
			{
				int value = (int)c.value;
				// A scroll bar {count, visible, tag}: the tap's height along it picks the row.
				if (c.option.scroll_ != null)
				{
					int row = (y - c.paintY) * c.option.scroll_[0] / c.height;
					value |= System.Math.Max(0, System.Math.Min(row, c.option.scroll_[0] - c.option.scroll_[1]));
				}
				form.SetTouchValue(value, value & 0xffff);
			}
			Send(form, TouchEvent.TYPE_UP, c, x, y, 0, 0);
		}

		/// <summary>DOWN, a DRAG (GRID_DRAG on a drag area) to the new point, then UP.</summary>
		public void Drag(Form form, int x1, int y1, int x2, int y2)
		{
			TouchComponent c = Hit(x1, y1);
			if (c == null)
			{
				return;
			}
			Send(form, TouchEvent.TYPE_DOWN, c, x1, y1, 0, 0);
			TouchComponent to = Hit(x2, y2) ?? c;
			Send(form, to.option.drag_ ? TouchEvent.TYPE_GRID_DRAG : TouchEvent.TYPE_DRAG, to, x2, y2, x2 - x1, y2 - y1);
			Send(form, TouchEvent.TYPE_UP, to, x2, y2, 0, 0);
		}

		private static bool Send(Form form, int type, TouchComponent c, int x, int y, int dx, int dy)
		{
			return form.OnTouchEvent(new TouchEvent { type = type, component = c, x = x, y = y, dx = dx, dy = dy });
		}
	}
}
