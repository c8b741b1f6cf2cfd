/*
 * Drives whole menu flows by key presses. Town pushes a GameForm, and Keys clicks one key and then
 * runs one frame for each key. The asserts read GameForm's static fields, the form stack and the
 * strings the last frame drew. Every test shares that static state, so the class sits in the
 * "game" collection, and xUnit never runs it in parallel with the other classes there.
 */
using System.IO;
using form;
using kairo.unity.form;
using Xunit;
using static kairo.unity.ui.Canvas;

[Collection("game")]
public class MenuTests
{
	[Fact]
	public void SideMenuOpensAndClosesAndTheTownTicksAgain()
	{
		// 与作 alone: the new town's home upgrade opens the news on the first tick.
		Town town = new Town(null, 0);
		town.Run(1);
		Assert.Equal(1, GameForm.TimeCount);
		// BUTTON1 puts the side menu SubForm on top. The five frames after it leave TimeCount at
		// 1, so the town's clock stands still under the overlay until BUTTON2 closes it.
		town.Keys(KEY_BUTTON1);
		Assert.IsType<SubForm>(town.manager_.Top);
		Assert.Equal(1, GameForm.ModeMenu);
		town.Run(5);
		Assert.Equal(1, GameForm.TimeCount);
		town.Keys(KEY_BUTTON2);
		Assert.IsType<GameForm>(town.manager_.Top);
		town.Run(1);
		Assert.Equal(2, GameForm.TimeCount);
	}

	[Fact]
	public void EveryScreenIsReachedFromTheSideMenuAndLeftWithBack()
	{
		Town town = new Town();
		town.Keys(KEY_BUTTON1);
		// These are the ModeForm values of the screens that side-menu rows 0 to 5 open, in row
		// order. Each pass checks the cursor row, opens the screen with BUTTON1, leaves it with
		// BUTTON2 back to ModeForm 0, then steps one row down.
		int[] screens = { 1, 17, 13, 19, 16, 6 };
		for (int i = 0; i < screens.Length; i++)
		{
			Assert.Equal(i, GameForm.MenuSubY);
			town.Keys(KEY_BUTTON1);
			Assert.Equal(screens[i], GameForm.ModeForm);
			town.Keys(KEY_BUTTON2);
			Assert.Equal(0, GameForm.ModeForm);
			town.Keys(KEY_DOWN);
		}
		// Behind the submenus: the research list, the two lists, the territory's details and top 10s.
		town.Keys(KEY_DOWN, KEY_BUTTON1, KEY_BUTTON1);
		Assert.Equal(3, GameForm.ModeForm);
		town.Keys(KEY_BUTTON2);
		Assert.Equal(17, GameForm.ModeForm);
		town.Keys(KEY_BUTTON2, KEY_DOWN, KEY_DOWN, KEY_BUTTON1, KEY_DOWN, KEY_DOWN, KEY_BUTTON1);
		Assert.Equal((12, 1), (GameForm.ModeForm, GameForm.FormPageNow));
		town.Keys(KEY_BUTTON1);
		Assert.Equal((12, 2), (GameForm.ModeForm, GameForm.FormPageNow));
		town.Keys(KEY_BUTTON2, KEY_BUTTON2);
		// Two BUTTON2 presses climb back to submenu 19 with its cursor still on row 2. The two
		// DOWN presses made before it was entered put it there.
		Assert.Equal((19, 2), (GameForm.ModeForm, GameForm.StatusY));
		town.Keys(KEY_UP, KEY_BUTTON1);
		Assert.Equal((12, 0), (GameForm.ModeForm, GameForm.FormPageNow));
		town.Keys(KEY_BUTTON2, KEY_BUTTON2, KEY_UP, KEY_BUTTON1, KEY_BUTTON1);
		Assert.Equal((13, 2), (GameForm.ModeForm, GameForm.StatusX));
		town.Keys(KEY_BUTTON2, KEY_DOWN, KEY_BUTTON1);
		Assert.Equal((12, 3), (GameForm.ModeForm, GameForm.FormPageNow));
		town.Keys(KEY_BUTTON2, KEY_DOWN, KEY_BUTTON1);
		Assert.Equal((12, 4), (GameForm.ModeForm, GameForm.FormPageNow));
		// Three BUTTON2 presses unwind the list, the submenu and the side menu, leaving the
		// GameForm on top.
		town.Keys(KEY_BUTTON2, KEY_BUTTON2, KEY_BUTTON2);
		Assert.IsType<GameForm>(town.manager_.Top);
	}

	[Fact]
	public void BuildingAShopOnAFreeCell()
	{
		// Zero makes every Next call return 0, so the shop's cell and the residents' moves repeat
		// on each run. The 0 keeps only resident 0 enabled.
		Town town = new Town(new Town.Zero(), 0);
		GameForm.PointerY += 15;
		// The price is read before building, because the picker's listing shows the price growing
		// with each shop already standing. This is the amount the build must take from the
		// starting 1000.
		int cost = GameForm.KentikuHiyou_(11);
		town.Keys(KEY_BUTTON1, KEY_BUTTON1, KEY_RIGHT, KEY_DOWN, KEY_DOWN, KEY_DOWN);
		string[] drawn = town.Drawn();
		// The picker's last two strings are the selected kind's name and price. The string after
		// the name in its list row is the count, 5 before building and 4 once one stands.
		Assert.Equal(new[] { "茶屋", cost + "両" }, drawn[^2..]);
		Assert.Equal("5", drawn[System.Array.IndexOf(drawn, "茶屋") + 1]);
		town.Keys(KEY_BUTTON1);
		Assert.IsType<GameForm>(town.manager_.Top);
		Assert.Equal(1000 - cost, GameForm.Shikin);
		int tea = GameForm.KaishaPList[4][0];
		Assert.Equal((13, 13), (GameForm.BillPointX[tea], GameForm.BillPointY[tea]));
		town.Keys(KEY_BUTTON1, KEY_BUTTON1, KEY_RIGHT, KEY_DOWN, KEY_DOWN, KEY_DOWN);
		drawn = town.Drawn();
		Assert.Equal("4", drawn[System.Array.IndexOf(drawn, "茶屋") + 1]);
		town.Keys(KEY_BUTTON2, KEY_BUTTON2);
		GameForm.HumanNextBill[0] = (short)tea;
		// Resident 0's next destination is forced to the new shop. RunUntil then waits up to its
		// 3000 frames for resident 0 to be at that shop in mode 2.
		Assert.True(town.RunUntil(() => GameForm.HumanBill[0] == tea && GameForm.HumanMode[0] == 2));
	}

	[Fact]
	public void PickerTabsStepBothWaysAndAKindAtItsLimitIsNotBuilt()
	{
		Town town = new Town();
		GameForm.PointerY += 15;
		town.Keys(KEY_BUTTON1, KEY_BUTTON1, KEY_LEFT, KEY_LEFT);
		// There are three tabs, and two RIGHT presses from 1 land on 0 rather than 2, so stepping
		// wraps past the last tab.
		Assert.Equal(1, GameForm.FormX);
		town.Keys(KEY_RIGHT, KEY_RIGHT);
		Assert.Equal(0, GameForm.FormX);
		// The one castle stands: 城 on a free cell is refused and costs nothing.
		town.Keys(KEY_LEFT, KEY_DOWN, KEY_DOWN, KEY_BUTTON1);
		Assert.Equal("城", town.Drawn()[^2]);
		Assert.Equal(1, GameForm.ModeForm);
		// The refused build leaves the funds untouched and the castle count at 1.
		Assert.Equal(1000, GameForm.Shikin);
		Assert.Equal(1, GameForm.KaishaPListMax[26]);
	}

	[Fact]
	public void ResearchIsRefusedWithoutFundsThenEndsInALevelUp()
	{
		Town town = new Town(null, 0);
		// 50 is below the research price of 100 that ScreenTests finds listed. The last key is
		// refused with index 4, which is the not-enough-funds entry of ScreenTests' refusal list.
		GameForm.Shikin = 50;
		town.Keys(KEY_BUTTON1, KEY_DOWN, KEY_BUTTON1, KEY_BUTTON1, KEY_BUTTON1);
		Assert.Equal(9, GameForm.List[0]);
		Assert.Equal((40, 4), (GameForm.KenkyuNoTime + 1, GameForm.KenkyuNoIndex));
		Assert.Contains("研究資金が足りません", town.Drawn());
		GameForm.Shikin = 1000;
		town.Keys(KEY_BUTTON1);
		// The accepted research takes its 100: 1000 becomes 900.
		Assert.Equal(900, GameForm.Shikin);
		Assert.Equal(new[] { 5, 10, 7, 10 }, GameForm.KenkyuPoint);
		Assert.Equal(1, GameForm.KentikuTimeKenkyu[9]);
		town.Keys(KEY_DOWN, KEY_BUTTON1);
		Assert.Equal(5, GameForm.KenkyuNoIndex);
		town.Keys(KEY_BUTTON2, KEY_BUTTON2, KEY_BUTTON2);
		// Exactly KentikuMaxKenkyu frames after the research starts, its timer is back at 0 and
		// the level has gone from 1 to 2.
		town.Run(GameForm.KentikuMaxKenkyu);
		Assert.Equal(0, GameForm.KentikuTimeKenkyu[9]);
		Assert.Equal(2, GameForm.KentikuLevel[9]);
	}

	[Fact]
	public void ResidentListMovesTheCameraToTheHome()
	{
		Town town = new Town();
		town.Keys(KEY_BUTTON1, KEY_DOWN, KEY_DOWN, KEY_DOWN, KEY_BUTTON1, KEY_DOWN, KEY_BUTTON1, KEY_DOWN, KEY_BUTTON1);
		Assert.IsType<GameForm>(town.manager_.Top);
		int home = GameForm.HumanHome[1];
		// The home cell's centre, scaled by 600 and offset by 300. For cell (13, 13), x = y =
		// 8100, which gives CameraX (0)/20 - 120 = -120 and CameraY 16200/40 - 120 = 285.
		int x = GameForm.BillPointX[home] * 600 + 300;
		int y = GameForm.BillPointY[home] * 600 + 300;
		Assert.Equal((x - y) / 20 - 120, GameForm.CameraX);
		Assert.Equal((x + y) / 40 - 120, GameForm.CameraY);
	}

	[Fact]
	public void SaveWritesTheFileAndTheSaveMenuDeletesIt()
	{
		// Deleting any earlier save first means the file missing at the early check, then existing
		// later, shows this run wrote it.
		File.Delete(GameForm.SAVE_FILE);
		Town town = new Town();
		town.Keys(KEY_BUTTON1, KEY_UP, KEY_BUTTON1, KEY_BUTTON1);
		Assert.Equal(MyFormBase.TYPE_SAVE_MENU, ((SubForm)town.manager_.Top).type_);
		town.Keys(KEY_DOWN, KEY_BUTTON1, KEY_BUTTON1);
		// Two frames in, caption 50 shows and no file exists yet. Within fifteen more frames the
		// file is there and caption 51 reports the save done.
		town.Run(2);
		Assert.Equal(50, GameForm.ModeCaption);
		Assert.False(File.Exists(GameForm.SAVE_FILE));
		town.Run(15);
		Assert.True(File.Exists(GameForm.SAVE_FILE));
		Assert.Equal(51, GameForm.ModeCaption);
		Assert.Contains("ゲームセーブ完了", town.Drawn());
		Assert.Contains("\"TownName\":", File.ReadAllText(GameForm.SAVE_FILE));
		// Delete: the confirmation's いいえ keeps the file, はい deletes it.
		town.Keys(KEY_BUTTON1, KEY_BUTTON1, KEY_BUTTON1, KEY_DOWN, KEY_DOWN, KEY_BUTTON1, KEY_RIGHT, KEY_BUTTON1);
		Assert.True(File.Exists(GameForm.SAVE_FILE));
		town.Keys(KEY_BUTTON1, KEY_BUTTON1);
		town.Run(2);
		Assert.False(File.Exists(GameForm.SAVE_FILE));
		// After the delete the screen is ModeForm 6, the system submenu whose entries ScreenTests
		// lists.
		Assert.Equal(6, GameForm.ModeForm);
	}

	[Fact]
	public void SiteDialogOpensTheSiteAndHighScoreFindsNoConnection()
	{
		Town town = new Town();
		// Log.lines_ is static and shared, so clearing it leaves only this test's entries.
		kairo.unity.util.Log.lines_.Clear();
		town.Keys(KEY_BUTTON1, KEY_UP, KEY_BUTTON1, KEY_DOWN, KEY_DOWN, KEY_BUTTON1);
		Assert.Equal(2, ((SubForm)town.manager_.Top).type_);
		town.Keys(KEY_BUTTON1);
		Assert.Contains("OpenBrowser " + main.GameDefines.URL_SITE, kairo.unity.util.Log.lines_);
		town.Keys(KEY_DOWN, KEY_BUTTON1);
		Assert.Equal((15, 3), (GameForm.ModeForm, GameForm.ModeCaption));
		Assert.Contains("通信を許可し電波状況", town.Drawn());
	}

	[Fact]
	public void QuittingWithYesEmptiesTheStack()
	{
		Town town = new Town();
		town.Keys(KEY_BUTTON1, KEY_UP, KEY_BUTTON1, KEY_UP, KEY_BUTTON1);
		Assert.Equal(150, GameForm.ModeCaption);
		town.Keys(KEY_BUTTON1);
		// BUTTON1 on quit caption 150 pops every form. With the stack empty, Frame returns false.
		Assert.Null(town.manager_.Top);
		Assert.False(town.manager_.Frame());
	}

	[Fact]
	public void AQueuedComplaintOpensTheConversation()
	{
		Town town = new Town();
		GameForm.AddEvent(12, 3, 2);
		town.Run(2);
		// Two frames after queuing, event 12 has opened conversation screen 14 showing the
		// speaker's name.
		Assert.Equal(14, GameForm.ModeForm);
		Assert.Contains("権兵衛", town.Drawn());
		town.Keys(KEY_BUTTON1);
		Assert.Contains(GameForm.EventLine[12], town.Drawn());
		town.Keys(KEY_BUTTON1);
		Assert.IsType<GameForm>(town.manager_.Top);
		// Closing the conversation leaves the event queue empty.
		Assert.Equal(0, GameForm.EventQueueMax);
	}
}
