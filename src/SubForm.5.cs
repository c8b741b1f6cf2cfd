using System;
using kairo.unity.graphics;
using kairo.unity.math;
using kairo.unity.ui;
using kairo.unity.util;

namespace form
{
	public partial class SubForm
	{
		public static readonly string[] BUTTONSTR_HAI_IIE = { "はい", "いいえ" };
		public int TSubMenuX;
		public int TSubMenuY;
		public int TDragOn;
		public int TDragStart;
		public int ZenkaiForm = -1;
		private Offscreen miniMap;
		private bool touchBuildDrag_;
		private bool touchDragCamera_;
		private Vector touchCameraPoint_ = new Vector();
		private Vector3 touchCameraSpeed_ = new Vector3();
		private string message_;

		public SubForm(int type)
		{
			type_ = type;
		}

		public static SubForm MakeDialog(string message, string[] buttons, int type)
		{
			SubForm dialog = new SubForm(type);
			dialog.message_ = message;
			dialog.selectButtons_ = buttons;
			return dialog;
		}

		/// <summary>The menu overlay draws its layers; a dialog its message and buttons; the save menu its rows.</summary>
		public override void Paint(Graphics g)
		{
			if (type_ == 9)
			{
				_draw2(g);
				_draw4(g);
			}
			else if (type_ == 1 || type_ == 2)
			{
				string[] lines = message_.Split('\n');
				GameForm.DrawBox(g, 20, 100 - 8 * lines.Length, 220, 148 + 8 * lines.Length);
				for (int i = 0; i < lines.Length; i++)
				{
					g.DrawString(lines[i], 120, 112 - 8 * lines.Length + 16 * i, 2);
				}
				for (int i = 0; i < selectButtons_.Length; i++)
				{
					int x = 120 + (2 * i - selectButtons_.Length + 1) * 36;
					if (i == select_)
					{
						g.SetColor(255, 177, 159);
						g.FillRect(x - 25, 126 + 8 * lines.Length, 50, 16);
					}
					g.DrawString(selectButtons_[i], x, 128 + 8 * lines.Length, 2);
					kairo.unity.surface.GameView.AddTouch(g, 3, x - 25, 126 + 8 * lines.Length, 50, 16, 0x20000 | i);
				}
			}
			else if (type_ == TYPE_SAVE_MENU)
			{
				DrawMenu(g, new string[] { "ゲームに戻る", "セーブ", "データ削除" }, 80, 70, GameForm.StatusY);
			}
		}

		private void Update1() { throw new NotImplementedException("issue 5: keys move through the menus"); }
		private void Update2() { throw new NotImplementedException("issue 5: keys move through the menus"); }
		private void Update3() { throw new NotImplementedException("issue 5: keys move through the menus"); }
		private void Update4() { throw new NotImplementedException("issue 5: keys move through the menus"); }
		private void Update5() { throw new NotImplementedException("issue 5: keys move through the menus"); }
	}
}
