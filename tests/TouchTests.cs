/*
 * Drives the menu overlay of a Town with taps and drags, then checks the GameForm statics that
 * record the selection. Each test first calls Open, which pushes a SubForm onto town.manager_,
 * sets the mode fields and fills the list. Tap and Drag then feed input to the manager and run one
 * tick. The fields are static and shared by every test in the "game" collection, which xUnit never
 * runs in parallel, so each test sets the fields it reads.
 */
using form;
using Xunit;
using static kairo.unity.ui.Canvas;

[Collection("game")]
public class TouchTests
{
	/// <summary>A new town with the menu overlay open on the given screen and the rows of that list page, painted once.</summary>
	private static (Town, SubForm) Open(int modeForm, int page = 0)
	{
		Town town = new Town();
		SubForm menu = new SubForm(9);
		town.manager_.Push(menu);
		// The mode fields are set after the push and before FillList, so the list is filled for
		// the requested screen and page.
		GameForm.ModeMenu = 1;
		GameForm.ModeForm = modeForm;
		GameForm.FormPageNow = page;
		GameForm.FillList(page);
		town.Run(1);
		return (town, menu);
	}

	private static void Tap(Town town, int x, int y)
	{
		town.manager_.Tap(x, y);
		// One tick after every tap means the asserts see the state after the frame that handled
		// the input.
		town.Run(1);
	}

	[Fact]
	public void TappingASideMenuEntrySelectsIt()
	{
		(Town town, SubForm menu) = Open(0);
		Tap(town, 20, 90);
		Assert.Equal(2, GameForm.MenuSubY);
	}

	[Fact]
	public void TappingAListRowOrTheScrollBar()
	{
		(Town town, SubForm menu) = Open(12, 1);
		Assert.Equal(10, GameForm.ListMax);
		Tap(town, 221, 190);
		// On page 1, a tap on the scroll bar moves scrollValue_ and FormY together to 4.
		Assert.Equal(4, menu.scrollValue_);
		Assert.Equal(4, GameForm.FormY);
		// A tap on a row then sets only StatusY, and FormY keeps the scrolled value of 4.
		Tap(town, 100, 130);
		Assert.Equal(2, GameForm.StatusY);
		Assert.Equal(4, GameForm.FormY);
	}

	[Fact]
	public void PickerArrowsAndADragAcrossTheTabsChangeTheTab()
	{
		(Town town, SubForm menu) = Open(1);
		// A cell chosen by keys stays chosen when the scroll bar is tapped.
		town.Keys(KEY_DOWN, KEY_DOWN, KEY_RIGHT);
		Tap(town, 193, 60);
		Assert.Equal((1, 1), (GameForm.StatusY, GameForm.StatusX));
		// This tap sets FormX to 1 and also resets StatusX to 0.
		Tap(town, 205, 47);
		Assert.Equal((1, 0), (GameForm.FormX, GameForm.StatusX));
		Tap(town, 53, 47);
		Assert.Equal(0, GameForm.FormX);
		// StatusY is set to 1 so the assert can show that the drag resets it to 0 while FormX
		// moves to 2.
		GameForm.StatusY = 1;
		town.manager_.Drag(60, 33, 170, 33);
		town.Run(1);
		Assert.Equal((2, 0), (GameForm.FormX, GameForm.StatusY));
	}

	[Fact]
	public void YesNoTapsAndWholeScreenConfirms()
	{
		(Town town, SubForm menu) = Open(15);
		GameForm.ModeCaption = 150;
		// A tick after each ModeCaption change repaints the caption before it is tapped.
		town.Run(1);
		Tap(town, 150, 160);
		Assert.Equal(1, GameForm.YesNoX);
		Tap(town, 80, 160);
		Assert.Equal(0, GameForm.YesNoX);
		GameForm.ModeCaption = 52;
		town.Run(1);
		// With caption 52, a tap at any point clears ModeForm to 0.
		Tap(town, 10, 10);
		Assert.Equal(0, GameForm.ModeForm);
		GameForm.ModeForm = 14;
		System.Array.Fill(GameForm.KaiwaLine, "");
		GameForm.KaiwaLine[0] = "長いお話です";
		town.Run(1);
		Tap(town, 200, 20);
		Assert.Equal(6, GameForm.KaiwaTime);
	}

	[Fact]
	public void MinimapDragMovesThePointerClickInsideConfirmsClickElsewherePoints()
	{
		(Town town, SubForm menu) = Open(16);
		// This drag leaves ModeForm at 16 and only moves the pointer.
		town.manager_.Drag(118, 113, 130, 120);
		town.Run(1);
		Assert.Equal((84, 420), (GameForm.PointerX, GameForm.PointerY));
		Assert.Equal(16, GameForm.ModeForm);
		Tap(town, 60, 70);
		Assert.Equal((-406, 70), (GameForm.PointerX, GameForm.PointerY));
		// The pointer is reset so the tap on the drag's start point is read as a confirm: the
		// GameForm comes to the top and the camera moves.
		GameForm.PointerX = 0;
		GameForm.PointerY = 375;
		Tap(town, 118, 113);
		Assert.IsType<GameForm>(town.manager_.Top);
		Assert.Equal((-120, 255), (GameForm.CameraX, GameForm.CameraY));
	}
}
