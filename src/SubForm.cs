/*
 * Handles one SubForm per screen type: a type-9 instance draws the menu overlay, types 1 and 2 are
 * message dialogs built by MakeDialog, and TYPE_SAVE_MENU is a three-row list. The Update methods
 * read keys through Pressed and move the shared GameForm state (ModeMenu, ModeForm, FormX/FormY,
 * StatusX/StatusY, FormPageNow, List). Open resets that state whenever a screen is entered. Forms
 * pushed from the submenus are kept in dialog_, and UpdateSubmenus reads their type and result_
 * the next time it runs, before clearing it. DrawMenus rebuilds the picker's List, which
 * UpdatePicker then indexes.
 */
using kairo.unity.graphics;
using kairo.unity.math;
using kairo.unity.net;
using kairo.unity.ui;
using kairo.unity.util;

namespace form
{
	public partial class SubForm
	{
		/// <summary>
		/// Yes/no labels, usable as the buttons argument of MakeDialog.
		/// </summary>
		public static readonly string[] BUTTONSTR_HAI_IIE = { "はい", "いいえ" };
		/// <summary>
		/// Where the system submenu (ModeForm 6) is drawn. DrawMenus sets it each frame to the side
		/// menu's right edge and the top of its selected row. It is 0 when the side menu is closed.
		/// </summary>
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
		/// <summary>
		/// Dialog text; Paint splits it on '\n' and sizes the box by the line count.
		/// </summary>
		private string message_;

		public SubForm(int type)
		{
			type_ = type;
		}

		/// <summary>
		/// The type picks the Paint branch: types 1 and 2 draw the message in a box with one button
		/// per entry of buttons.
		/// </summary>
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
				DrawMenus(g);
				DrawWindows(g);
			}
			else if (type_ == 1 || type_ == 2)
			{
				// The layout stays centred vertically while each line adds 8 px above and 8 px
				// below. With two lines, DrawBox gets 84 and 164 vertically, the text sits at 96
				// and 112, and the buttons at 144.
				string[] lines = message_.Split('\n');
				GameForm.DrawBox(g, 20, 100 - 8 * lines.Length, 220, 148 + 8 * lines.Length);
				for (int i = 0; i < lines.Length; i++)
				{
					g.DrawString(lines[i], 120, 112 - 8 * lines.Length + 16 * i, 2);
				}
				for (int i = 0; i < selectButtons_.Length; i++)
				{
					// Buttons are 72 px apart and centred on x 120. Two buttons land at 84 and
					// 156; three land at 48, 120 and 192.
					int x = 120 + (2 * i - selectButtons_.Length + 1) * 36;
					if (i == select_)
					{
						g.SetColor(255, 177, 159);
						g.FillRect(x - 25, 126 + 8 * lines.Length, 50, 16);
					}
					g.DrawString(selectButtons_[i], x, 128 + 8 * lines.Length, 2);
					// The touch id combines TOUCH_DIRECT with the button index i, the same index
					// that select_ highlights.
					kairo.unity.surface.GameView.AddTouch(g, 3, x - 25, 126 + 8 * lines.Length, 50, 16, kairo.unity.surface.GameView.TOUCH_DIRECT | i);
				}
			}
			else if (type_ == TYPE_SAVE_MENU)
			{
				DrawMenu(g, new string[] { "ゲームに戻る", "セーブ", "データ削除" }, 80, 70, GameForm.StatusY);
			}
		}

		/// <summary>True on the frame the key was clicked; the click is used up.</summary>
		private bool Pressed(int key)
		{
			// On success ClearKeyBuffer runs before returning, so each later Pressed call in the
			// same pass checks the key state after that clear. The order in which callers test
			// keys therefore matters.
			if (!canvas_.CheckKeyPulse(key))
			{
				return false;
			}
			canvas_.ClearKeyBuffer();
			return true;
		}

		/// <summary>Opens a screen on its first row; a list screen with its own rows.</summary>
		private static void Open(int modeForm, int page = 0)
		{
			// The research list (3) is filled with -1 and the list window (12) with its page,
			// before the mode switches.
			if (modeForm == 3 || modeForm == 12)
			{
				GameForm.FillList(modeForm == 3 ? -1 : page);
			}
			GameForm.ModeForm = modeForm;
			GameForm.FormPageNow = page;
			// Cursor, tab, page and animation counters restart, so the new screen starts on its
			// first row and replays its MenuTime[1] grow-in.
			GameForm.FormX = 0;
			GameForm.FormY = 0;
			GameForm.StatusX = 0;
			GameForm.StatusY = 0;
			GameForm.MenuSubTime = 0;
			GameForm.MenuTime[1] = 0;
		}

		/// <summary>
		/// Closes both the side menu and any form; it is used after an action that ends the menu,
		/// such as a build or a camera move.
		/// </summary>
		private static void CloseMenu()
		{
			GameForm.ModeMenu = 0;
			GameForm.ModeForm = 0;
		}

		/// <summary>UP and DOWN move the row FormY + StatusY over count rows, six showing.</summary>
		private void MoveRow(int count)
		{
			// Six rows show at once: StatusY is the visible row 0..5 and FormY the scroll offset.
			// With count 10, FormY 0 and StatusY 5, DOWN checks 6 < 10 and raises FormY to 1,
			// keeping the cursor on the bottom row. With count 0 DOWN never moves.
			if (Pressed(Canvas.KEY_DOWN) && GameForm.FormY + GameForm.StatusY + 1 < count)
			{
				if (GameForm.StatusY < 5)
				{
					GameForm.StatusY++;
				}
				else
				{
					GameForm.FormY++;
				}
			}
			if (Pressed(Canvas.KEY_UP) && GameForm.FormY + GameForm.StatusY > 0)
			{
				if (GameForm.StatusY > 0)
				{
					GameForm.StatusY--;
				}
				else
				{
					GameForm.FormY--;
				}
			}
		}

		/// <summary>The side menu.</summary>
		private void UpdateSideMenu()
		{
			if (GameForm.ModeMenu != 1 || GameForm.ModeForm != 0)
			{
				return;
			}
			if (Pressed(Canvas.KEY_UP))
			{
				// Adding 5 mod 6 steps back one row with wraparound, so UP from row 0 lands on row
				// 5.
				GameForm.MenuSubY = (GameForm.MenuSubY + 5) % 6;
			}
			if (Pressed(Canvas.KEY_DOWN))
			{
				GameForm.MenuSubY = (GameForm.MenuSubY + 1) % 6;
			}
			if (Pressed(Canvas.KEY_BUTTON2))
			{
				CloseMenu();
			}
			else if (Pressed(Canvas.KEY_BUTTON1))
			{
				// Side menu rows open forms 1, 17, 13, 19, 16 and 6 in that order.
				Open(new[] { 1, 17, 13, 19, 16, 6 }[GameForm.MenuSubY]);
			}
		}

		/// <summary>The building picker: tabs, then cells; select builds on the pointer's cell.</summary>
		private void UpdatePicker()
		{
			if (GameForm.ModeForm != 1)
			{
				return;
			}
			// FormY 0 means the cursor is on the three tabs; FormY 1 means it is in the
			// two-column, three-row cell grid.
			if (Pressed(Canvas.KEY_BUTTON2))
			{
				GameForm.ModeForm = 0;
			}
			else if (GameForm.FormY == 0)
			{
				// LEFT is tested first, so RIGHT is only tested when LEFT was not pressed.
				// Changing tabs resets cell and page because DrawMenus rebuilds List for the new
				// FormX. The +3 keeps the modulo positive: LEFT from tab 0 gives (0 - 1 + 3) % 3 =
				// 2.
				int dash = Pressed(Canvas.KEY_LEFT) ? -1 : Pressed(Canvas.KEY_RIGHT) ? 1 : 0;
				if (dash != 0)
				{
					GameForm.FormX = (GameForm.FormX + dash + 3) % 3;
					GameForm.StatusX = 0;
					GameForm.StatusY = 0;
					GameForm.FormPageNow = 0;
				}
				if (Pressed(Canvas.KEY_DOWN) || Pressed(Canvas.KEY_BUTTON1))
				{
					GameForm.FormY = 1;
				}
			}
			else
			{
				if (Pressed(Canvas.KEY_LEFT) || Pressed(Canvas.KEY_RIGHT))
				{
					GameForm.StatusX = 1 - GameForm.StatusX;
				}
				// DOWN past the third row scrolls one two-cell row by raising FormPageNow, up to
				// FormPageMax. UP on the top row of page 0 returns to the tabs.
				if (Pressed(Canvas.KEY_DOWN))
				{
					if (GameForm.StatusY < 2)
					{
						GameForm.StatusY++;
					}
					else if (GameForm.FormPageNow < GameForm.FormPageMax)
					{
						GameForm.FormPageNow++;
					}
				}
				if (Pressed(Canvas.KEY_UP))
				{
					if (GameForm.StatusY > 0)
					{
						GameForm.StatusY--;
					}
					else if (GameForm.FormPageNow > 0)
					{
						GameForm.FormPageNow--;
					}
					else
					{
						GameForm.FormY = 0;
					}
				}
				// Index into List: each page step and each row add two, and the column adds one.
				// Page 1, row 2, column 1 gives 2 + 4 + 1 = 7. The menu closes only when Build
				// returns true.
				int n = GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX;
				if (Pressed(Canvas.KEY_BUTTON1) && n < GameForm.ListMax && GameForm.Build(GameForm.List[n]))
				{
					CloseMenu();
				}
			}
		}

		/// <summary>The research list.</summary>
		private void UpdateResearch()
		{
			if (GameForm.ModeForm != 3)
			{
				return;
			}
			// FormX switches between the window's two pages, which DrawMenus draws as costs and as
			// required points.
			MoveRow(GameForm.ListMax);
			if (Pressed(Canvas.KEY_LEFT) || Pressed(Canvas.KEY_RIGHT))
			{
				GameForm.FormX = 1 - GameForm.FormX;
			}
			if (Pressed(Canvas.KEY_BUTTON2))
			{
				// Back returns to submenu 17, whose only row opened this list.
				Open(17);
			}
			else if (Pressed(Canvas.KEY_BUTTON1) && GameForm.FormY + GameForm.StatusY < GameForm.ListMax)
			{
				GameForm.StartKenkyu(GameForm.List[GameForm.FormY + GameForm.StatusY]);
			}
		}

		/// <summary>The submenus 6, 17 and 19, and what the forms pushed from them answer.</summary>
		private void UpdateSubmenus()
		{
			// While dialog_ is set, its type and result_ are checked before any key handling. A
			// save-menu result of 1 opens caption 50 and chains a type-8 form as the new dialog_,
			// returning at once so it is not cleared. When that type-8 form is handled, the town
			// is saved and caption 51 shows. A result of 2 deletes the save. Any other dialog is
			// dropped.
			if (dialog_ != null)
			{
				if (dialog_.type_ == TYPE_SAVE_MENU && dialog_.result_ == 1)
				{
					Open(15);
					GameForm.ModeCaption = 50;
					dialog_ = new SubForm(8) { value1_ = 10 };
					Push(dialog_);
					return;
				}
				if (dialog_.type_ == TYPE_SAVE_MENU && dialog_.result_ == 2)
				{
					GameForm.DeleteSave();
				}
				else if (dialog_.type_ == 8)
				{
					GameForm.SaveTown();
					GameForm.ModeCaption = 51;
				}
				dialog_ = null;
			}
			// Row counts per submenu: 6 has five rows, 17 has one and 19 has three; any other
			// ModeForm leaves this method.
			int rows = GameForm.ModeForm == 6 ? 5 : GameForm.ModeForm == 17 ? 1 : GameForm.ModeForm == 19 ? 3 : 0;
			if (rows == 0)
			{
				return;
			}
			if (Pressed(Canvas.KEY_UP))
			{
				// Adding rows - 1 steps back with wraparound, as in the side menu.
				GameForm.StatusY = (GameForm.StatusY + rows - 1) % rows;
			}
			if (Pressed(Canvas.KEY_DOWN))
			{
				GameForm.StatusY = (GameForm.StatusY + 1) % rows;
			}
			if (Pressed(Canvas.KEY_BUTTON2))
			{
				// Back clears only ModeForm; ModeMenu stays 1, so UpdateSideMenu takes over again.
				GameForm.ModeForm = 0;
				return;
			}
			if (!Pressed(Canvas.KEY_BUTTON1))
			{
				return;
			}
			// The submenu's number and the row: 170 めやす箱; 190..192 工芸品, 旅客名簿, 横丁図鑑; 60..64 the system entries.
			int entry = GameForm.ModeForm * 10 + GameForm.StatusY;
			if (entry == 170)
			{
				Open(3);
			}
			else if (entry == 191 || entry == 192)
			{
				// Rows 1 and 2 of submenu 19 open list pages 0 and 1; UpdateWindows sends Back
				// from those pages to the same rows.
				Open(12, entry - 191);
			}
			else if (entry == 60)
			{
				dialog_ = new SubForm(TYPE_SAVE_MENU);
				Push(dialog_);
			}
			else if (entry == 62)
			{
				dialog_ = MakeDialog("遊び方はサイトで\n紹介しています", new string[] { "サイトへ", "戻る" }, 2);
				Push(dialog_);
			}
			else if (entry == 63 && !Ranking.Send(GameForm.TownName, GameForm.TownKokudaka))
			{
				Open(15);
				GameForm.ModeCaption = 3;
			}
			else if (entry == 64)
			{
				Open(15);
				GameForm.ModeCaption = 150;
				// Caption 150 starts on choice 0, the choice that UpdateWindows acts on when
				// confirmed.
				GameForm.YesNoX = 0;
			}
		}

		/// <summary>The windows: lists, territory, conversation, message and minimap.</summary>
		private void UpdateWindows()
		{
			// Absolute row of the cursor in a scrolled list, as MoveRow keeps it.
			int selected = GameForm.FormY + GameForm.StatusY;
			if (GameForm.ModeForm == 12)
			{
				MoveRow(GameForm.ListMax);
				// FormX toggles only on pages 0 and 1; on page 0 it also decides what BUTTON1
				// does.
				if (GameForm.FormPageNow <= 1 && (Pressed(Canvas.KEY_LEFT) || Pressed(Canvas.KEY_RIGHT)))
				{
					GameForm.FormX = 1 - GameForm.FormX;
				}
				if (Pressed(Canvas.KEY_BUTTON2))
				{
					// Back retraces how each page was opened. Page 2 returns to page 1, pages 0
					// and 1 return to submenu 19 rows 1 and 2, and pages 3 and 4 return to form 13
					// rows 1 and 2.
					if (GameForm.FormPageNow == 2)
					{
						Open(12, 1);
					}
					else
					{
						int row = GameForm.FormPageNow <= 1 ? 1 + GameForm.FormPageNow : GameForm.FormPageNow - 2;
						Open(GameForm.FormPageNow <= 1 ? 19 : 13);
						GameForm.StatusY = row;
					}
				}
				else if (Pressed(Canvas.KEY_BUTTON1) && selected < GameForm.ListMax)
				{
					int item = GameForm.List[selected];
					if (GameForm.FormPageNow == 1)
					{
						// Page 1 stores the chosen item in KentikuIndex and opens page 2 for it.
						GameForm.KentikuIndex = item;
						Open(12, 2);
					}
					else if (GameForm.FormPageNow == 0 && GameForm.FormX == 1)
					{
						if (GameForm.KaishaPListMax[26] > 0)
						{
							// Cycles the job through 0..3, and only when KaishaPListMax[26] is
							// positive.
							GameForm.HumanJobIndex[item] = (sbyte)((GameForm.HumanJobIndex[item] + 1) % 4);
						}
					}
					else
					{
						// Pages 0 and 3 list entries whose building is looked up through
						// HumanHome; other pages list buildings directly. The camera centres on
						// the cell: BillPointX 4 and BillPointY 7 give 2700 and 4500.
						int b = GameForm.FormPageNow == 0 || GameForm.FormPageNow == 3 ? GameForm.HumanHome[item] : item;
						GameForm.MoveCamera(GameForm.BillPointX[b] * 600 + 300, GameForm.BillPointY[b] * 600 + 300);
						CloseMenu();
					}
				}
			}
			else if (GameForm.ModeForm == 13)
			{
				// StatusX 0 is the three-row list. Row 0 switches to StatusX 2, where BUTTON2
				// returns to the list instead of closing.
				if (GameForm.StatusX == 0)
				{
					MoveRow(3);
				}
				if (Pressed(Canvas.KEY_BUTTON2))
				{
					GameForm.ModeForm = GameForm.StatusX == 2 ? 13 : 0;
					GameForm.StatusX = 0;
				}
				else if (GameForm.StatusX == 0 && Pressed(Canvas.KEY_BUTTON1))
				{
					if (GameForm.StatusY == 0)
					{
						GameForm.StatusX = 2;
					}
					else
					{
						// Rows 1 and 2 open list pages 3 and 4.
						Open(12, 2 + GameForm.StatusY);
					}
				}
			}
			else if (GameForm.ModeForm == 14)
			{
				int length = 0;
				// The character count of the page's four lines, used as KaiwaTime's end value.
				for (int i = 0; i < 4; i++)
				{
					length += GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + i].Length;
				}
				if (Pressed(Canvas.KEY_BUTTON2))
				{
					GameForm.ModeForm = 0;
				}
				else if (Pressed(Canvas.KEY_BUTTON1))
				{
					// The first press completes the page. Later presses advance only if a next
					// page exists and its first line is non-empty; otherwise they close the
					// window. The length test runs before the index, so the last page does not
					// read past KaiwaLine.
					if (GameForm.KaiwaTime < length)
					{
						GameForm.KaiwaTime = length;
					}
					else if (GameForm.KaiwaPage * 4 + 4 < GameForm.KaiwaLine.Length && GameForm.KaiwaLine[GameForm.KaiwaPage * 4 + 4].Length > 0)
					{
						GameForm.KaiwaPage++;
						GameForm.KaiwaTime = 0;
					}
					else
					{
						GameForm.ModeForm = 0;
					}
				}
			}
			else if (GameForm.ModeForm == 15)
			{
				// Only captions 150 and above offer the two-choice YesNoX.
				if (GameForm.ModeCaption >= 150 && (Pressed(Canvas.KEY_LEFT) || Pressed(Canvas.KEY_RIGHT)))
				{
					GameForm.YesNoX = 1 - GameForm.YesNoX;
				}
				if (Pressed(Canvas.KEY_BUTTON2))
				{
					GameForm.ModeForm = 0;
				}
				else if (Pressed(Canvas.KEY_BUTTON1))
				{
					// Confirming caption 150 on choice 0 calls formMan_.PopAll(); any other
					// confirm, or back, just closes the caption.
					if (GameForm.ModeCaption == 150 && GameForm.YesNoX == 0)
					{
						formMan_.PopAll();
					}
					GameForm.ModeForm = 0;
				}
			}
			else if (GameForm.ModeForm == 16)
			{
				// Directions may be held together here: they move the pointer by a cell's width or height.
				GameForm.PointerX += (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT) ? 30 : 0) - (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT) ? 30 : 0);
				GameForm.PointerY += (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN) ? 15 : 0) - (canvas_.CheckKeyRepeat(Canvas.KEY_UP) ? 15 : 0);
				if (Pressed(Canvas.KEY_BUTTON2))
				{
					GameForm.ModeForm = 0;
				}
				else if (Pressed(Canvas.KEY_BUTTON1))
				{
					// Centres the view on the pointer by subtracting half the view size.
					GameForm.CameraX = GameForm.PointerX - GameForm.VIEW_W / 2;
					GameForm.CameraY = GameForm.PointerY - GameForm.VIEW_H / 2;
					CloseMenu();
				}
			}
		}
	}
}
