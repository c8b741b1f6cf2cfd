/*
 * Feeds touch values straight into the menu's SetTouchValue. The high bits pick what gets set, and
 * the low 16 bits, masked off in Send, carry the index.
 */
using form;
using kairo.unity.form;
using kairo.unity.ui;
using Xunit;

[Collection("game")]
public class TouchValueTests
{
	[Fact]
	public void TouchValuesReachTheMenuState()
	{
		FormManager manager = new FormManager();
		SubForm menu = new SubForm(9);
		manager.Push(menu);
		void Send(int v) => menu.SetTouchValue(v, v & 0xffff);

		GameForm.ModeForm = 6;
		Send(0xC0000 | 2);
		Assert.Equal(2, GameForm.MenuSubY);
		Assert.Equal(0, GameForm.ModeForm);
		Send(0x50000 | 1);
		Assert.Equal(1, GameForm.FormX);
		Send(0xD0000 | 1);
		Assert.Equal(1, GameForm.YesNoX);
		Send(0x10000 | 20);
		// 0x10000 with 20, the default value of a whole-screen touch area, acts as a BUTTON1
		// click.
		Assert.True(manager.canvas_.CheckKeyPulse(Canvas.KEY_BUTTON1));

		// In the picker a cell's absolute index splits into column, row and page.
		GameForm.ModeForm = 1;
		Send(0x40000 | 2);
		Send(0x20000 | 7);
		Assert.Equal(1, GameForm.StatusX);
		Assert.Equal(1, GameForm.StatusY);
		Assert.Equal(2, GameForm.FormPageNow);
		Assert.Equal(1, GameForm.FormY);
	}
}
