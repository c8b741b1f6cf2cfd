/*
 * Checks what each menu screen draws without key navigation. Open pushes the menu SubForm over a
 * new town and sets ModeMenu and ModeForm directly, and Fill loads GameForm.List. The asserts then
 * slice the strings of one Paint by position. With the menu open, the first six strings are the
 * side-menu entries, so screen content starts at index 6, and footers are read from the end with ^
 * indices. State set between paints shows on the next paint.
 */
using form;
using Xunit;
using static kairo.unity.ui.Canvas;

[Collection("game")]
public class ScreenTests
{
	/// <summary>A new town with the menu overlay open on the given screen.</summary>
	private static Town Open(int modeForm)
	{
		Town town = new Town();
		// SubForm 9 is the same menu type TouchValueTests drives. ModeMenu 1 matches what
		// MenuTests sees once the side menu opens.
		town.manager_.Push(new SubForm(9));
		GameForm.ModeMenu = 1;
		GameForm.ModeForm = modeForm;
		return town;
	}

	private static void Fill(params int[] items)
	{
		// List must already be at least as long as items. ListMax tells the screens how many
		// entries count.
		items.CopyTo(GameForm.List, 0);
		GameForm.ListMax = items.Length;
	}

	[Fact]
	public void SideMenuAndStatusBar()
	{
		Town town = Open(0);
		string[] drawn = town.Paint();
		Assert.Equal(new[] { "建築", "行政", "経済", "情報", "地図", "ｼｽﾃﾑ" }, drawn[0..6]);
		Assert.Contains("総石高", drawn);
		Assert.Contains(GameForm.TownKokudaka + "石", drawn);
		// With no rank yet, the rank shows as --. Setting TownRank[0] to 3 shows 3位, and a running
		// research shows its name and a percentage.
		Assert.Contains("--位", drawn);
		GameForm.TownRank[0] = 3;
		GameForm.KentikuTimeKenkyu[9] = 45;
		drawn = town.Paint();
		Assert.Contains("3位", drawn);
		Assert.Contains("呉服屋研究", drawn);
		Assert.Contains("25%", drawn);
	}

	[Fact]
	public void BuildingPickerShowsTheTabsKindsCostAndPages()
	{
		Town town = Open(1);
		GameForm.FormX = 1;
		string[] drawn = town.Paint();
		// Strings 6 to 17 are six list rows, each a kind's name followed by its count. Strings 18
		// to 20 are the three tabs.
		Assert.Equal(new[] { "漁村の家", "18", "町家", "18", "呉服屋", "4", "八百屋", "4", "茶屋", "5", "屋台", "4" }, drawn[6..18]);
		Assert.Equal(new[] { "環境", "生活", "施設" }, drawn[18..21]);
		// The selected kind's name and cost: a tenth more for each of the two standing.
		Assert.Equal(new[] { "漁村の家", "60両" }, drawn[21..]);
		GameForm.FormPageNow = 1;
		drawn = town.Paint();
		// Page 1 starts at the third kind of page 0.
		Assert.Equal(new[] { "呉服屋", "4", "八百屋", "4" }, drawn[6..10]);
		Assert.Contains("寿司屋", drawn);
		Assert.DoesNotContain("漁村の家", drawn);
	}

	[Fact]
	public void ResearchListShowsLevelsCostsAndRefusals()
	{
		Town town = Open(3);
		Fill(9, 10);
		string[] drawn = town.Paint();
		Assert.Contains("Lv.1", drawn);
		Assert.Contains("100両", drawn);
		Assert.Contains("決定で研究します", drawn);
		GameForm.FormX = 1;
		drawn = town.Paint();
		// FormX 1 switches the research footer from price to the points needed.
		Assert.Contains("必要ﾎﾟｲﾝﾄ", drawn);
		Assert.Contains("5", drawn);
		Assert.Contains("3", drawn);
		string[] refusals = { "知恵ポイントが足りません", "技ポイントが足りません", "美ポイントが足りません", "人望ポイントが足りません", "研究資金が足りません", "既に研究中です" };
		for (int i = 0; i < refusals.Length; i++)
		{
			// Each refusal shows while KenkyuNoTime is set, and KenkyuNoIndex picks its text in
			// this array's order.
			GameForm.KenkyuNoTime = 40;
			GameForm.KenkyuNoIndex = i;
			Assert.Contains(refusals[i], town.Paint());
		}
		GameForm.KenkyuNoTime = 40;
		GameForm.KentikuTimeKenkyu[9] = 1;
		Assert.Contains("現在研究を進めています", town.Paint());
	}

	[Fact]
	public void SubmenusShowTheirEntries()
	{
		Town town = Open(6);
		Assert.Equal(new[] { "セーブ", "設定変更", "遊び方", "ハイスコア", "ｹﾞｰﾑ終了" }, town.Paint()[6..]);
		GameForm.ModeForm = 17;
		Assert.Equal("めやす箱", town.Paint()[^1]);
		GameForm.ModeForm = 19;
		Assert.Equal(new[] { "工芸品", "旅客名簿", "横丁図鑑" }, town.Paint()[^3..]);
	}

	[Fact]
	public void ListsShowResidentsKindsBuildingsAndTopTens()
	{
		Town town = Open(12);
		// Residents 0 and 1 make page 1 of 2 of the resident list.
		Fill(0, 1);
		GameForm.HumanChokin[0] = 20;
		string[] drawn = town.Paint();
		Assert.Contains("住民一覧 1/2", drawn);
		Assert.Contains("与作", drawn);
		Assert.Contains("20", drawn);
		Assert.Contains(GameForm.CallHumanKokudaka(0) + "石", drawn);
		GameForm.FormPageNow = 1;
		Fill(9);
		GameForm.BillRieki[4] = 12;
		drawn = town.Paint();
		Assert.Contains("建物の種類 1/2", drawn);
		Assert.Contains("12両", drawn);
		Assert.Contains("1個", drawn);
		GameForm.FormX = 1;
		Assert.Contains("6両", town.Paint());
		GameForm.FormPageNow = 2;
		GameForm.KentikuIndex = 9;
		Fill(4);
		drawn = town.Paint();
		Assert.Contains("呉服屋一覧", drawn);
		Assert.Contains(GameForm.BillName[4], drawn);
		GameForm.FormPageNow = 3;
		Fill(1, 0);
		drawn = town.Paint();
		Assert.Contains("住民の石高トップ10", drawn);
		// The top ten follows List order: with resident 1 first, rank 1 is resident 1's name.
		Assert.Equal(new[] { "1位", "お鶴" }, drawn[^6..^4]);
		GameForm.FormPageNow = 4;
		Fill(4);
		drawn = town.Paint();
		Assert.Contains("お店の石高トップ10", drawn);
		Assert.Contains("呉服屋 " + GameForm.BillName[4], drawn);
	}

	[Fact]
	public void ListScreensShowTheirOwnRowsOnTheFrameTheyOpen()
	{
		Town town = new Town();
		town.Keys(KEY_BUTTON1, KEY_DOWN, KEY_BUTTON1, KEY_BUTTON1);
		Assert.Contains("呉服屋", town.Drawn());
		town.Keys(KEY_BUTTON2, KEY_BUTTON2, KEY_DOWN, KEY_DOWN, KEY_BUTTON1, KEY_DOWN, KEY_DOWN, KEY_BUTTON1, KEY_DOWN, KEY_BUTTON1);
		string[] drawn = town.Drawn();
		Assert.Contains("町家一覧", drawn);
		Assert.Contains(GameForm.BillName[3], drawn);
		Assert.DoesNotContain(GameForm.BillName[4], drawn);
		town.Keys(KEY_BUTTON2);
		Assert.Contains("10種類", town.Drawn());
	}

	[Fact]
	public void TerritoryOverviewAndKokudakaDetails()
	{
		Town town = Open(13);
		string[] drawn = town.Paint();
		Assert.Contains("城下町 海辺", drawn);
		Assert.Contains("松風", drawn);
		// The territory overview ends with four class-and-count pairs, then the total kokudaka
		// last.
		Assert.Equal(new[] { "町人", "3", "商人", "2", "職人", "1", "侍", "0" }, drawn[^9..^1]);
		Assert.Equal(GameForm.TownKokudaka + "石", drawn[^1]);
		GameForm.StatusX = 2;
		drawn = town.Paint();
		Assert.Contains("石高の詳細", drawn);
		Assert.Equal(new[] { "基礎とお城", "住民の石高", "お店や施設", "植物など", "工芸品" }, drawn[^11..^6]);
		for (int i = 0; i < 5; i++)
		{
			// The five detail values sit just before the total, from ^6 to ^2, in the order of
			// their labels.
			Assert.Equal(GameForm.TownListKokudaka[i] + "石", drawn[drawn.Length - 6 + i]);
		}
		Assert.Equal(GameForm.TownKokudaka + "石", drawn[^1]);
	}

	[Fact]
	public void ConversationTypesOutAndMessagesShowTheirButtons()
	{
		Town town = Open(14);
		System.Array.Fill(GameForm.KaiwaLine, "");
		GameForm.KaiwaLine[0] = "お金がないよ";
		GameForm.KaiwaName = "与作";
		// The first paint shows the line only partly typed out; the next paint shows it whole.
		Assert.Contains("お金が", town.Paint());
		string[] drawn = town.Paint();
		Assert.Contains("お金がないよ", drawn);
		Assert.Contains("与作", drawn);
		GameForm.ModeForm = 15;
		GameForm.ModeCaption = 52;
		drawn = town.Paint();
		Assert.Contains("資金が足りません", drawn);
		Assert.Contains("了解", drawn);
		GameForm.ModeCaption = 150;
		drawn = town.Paint();
		Assert.Contains("ゲームを終了します", drawn);
		// ModeCaption picks the message and its buttons: 52 a single acknowledge, 150 a yes/no
		// pair.
		Assert.Contains(" はい 　　　いいえ", drawn);
	}

	[Fact]
	public void MinimapShowsTheTownsLabelAndTheLegend()
	{
		Town town = Open(16);
		string[] drawn = town.Paint();
		Assert.Contains("松風 領地", drawn);
		Assert.Equal(new[] { "道", "植物", "お店", "水路", "住居", "宿" }, drawn[^6..]);
	}

	[Fact]
	public void DialogAndSaveMenuDrawTheirText()
	{
		Town town = new Town();
		// The dialog text splits at the line break into two strings, followed by its two buttons.
		town.manager_.Push(SubForm.MakeDialog("今のセーブデータに\n上書きされます", SubForm.BUTTONSTR_HAI_IIE, 1));
		Assert.Equal(new[] { "今のセーブデータに", "上書きされます", "はい", "いいえ" }, town.Paint());
		town.manager_.Pop(town.manager_.Top);
		town.manager_.Push(new SubForm(MyFormBase.TYPE_SAVE_MENU));
		Assert.Equal(new[] { "ゲームに戻る", "セーブ", "データ削除" }, town.Paint());
	}
}
