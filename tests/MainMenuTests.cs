/*
 * Exercises the main menu scene's scripts: statistics, panels, settings, the player name,
 * levelling, the online count, both shops, the lucky box, gold exchange, donations, ranks,
 * language, weapon preview and the tutorial. Each test signs in with name=value statistics, then
 * builds the scene and runs one frame through Load. It then calls the scripts' button methods and
 * checks both the fields and the server copy read back through Stat. PlayerPrefs and static menu
 * fields are set before Load wherever the first frame already uses them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu scene's scripts.</summary>
public class MainMenuTests : SceneTest
{
	/// <summary>
	/// This is the common starting player: 10 gold, 100 silver, level 5 and a level bar of 100. The
	/// shop tests pass their own statistics instead, so that level, silver and gold sit just above
	/// or below a price.
	/// </summary>
	static readonly string[] Player = { "ZOLOTO=10", "SEREBRO=100", "LVL=5", "LVL_Slider_max=100" };

	[Fact]
	public void Menu_ReadsStatisticsThenLoadsSavedSettings()
	{
		// Saved PlayerPrefs are applied alongside the server statistics, so the texture slider
		// takes the saved 2.
		PlayerPrefs.SetInt("Tex", 2);
		PlayerPrefs.SetString("PlayerName", "Sasha");
		Load("MainMenu", Player);
		var menu = Get<MENU>();
		Assert.Equal((10, 100, 5, 100f), (menu.zoloto, menu.serebro, menu.LVL, menu.LVL_Slider_UI.maxValue));
		Assert.Equal((2f, "Sasha"), (menu.tex.value, menu.PL_name_UI.text));
		Assert.Equal((true, false), (menu.Menu_start.activeSelf, menu.wait.activeSelf));
	}

	[Fact]
	public void Menu_BelowLevelOneKeepsWaiting()
	{
		// With no LVL statistic, the start panel stays hidden and the wait panel is shown.
		Load("MainMenu", "LVL_Slider_max=100");
		Assert.Equal((false, true), (Get<MENU>().Menu_start.activeSelf, Get<MENU>().wait.activeSelf));
	}

	[Theory]
	[InlineData("MainMenu")]
	[InlineData("OfflineMode")]
	public void NotSignedIn_LoadsLogIn(string scene)
	{
		// Building either scene without signing in, then running a frame, asks for LogIn.
		Scene.Build(scene);
		Engine.Frame();
		Assert.Equal("LogIn", Application.levelAsked);
	}

	[Fact]
	public void Panels_EachOpensItsOwnAndClosesTheOthers()
	{
		Load("MainMenu", Player);
		var menu = Get<MENU>();
		GameObject[] panels = { menu.start, menu.issled, menu.sitting, menu.sitting_Controls, menu.Pozdravlenie_UI };
		System.Action[] buttons = { menu.START, menu.ISSLEDOVANIA, menu.SITTINGS, menu.Sittings_Cont, menu.Spasibo };
		// Each button in turn must leave only its own panel active, whatever was open before.
		for (int i = 0; i < panels.Length; i++)
		{
			buttons[i]();
			Assert.Equal(panels.Select(p => p == panels[i]), panels.Select(p => p.activeSelf));
		}
		// A second Spasibo closes the congratulations panel that the first call opened.
		menu.Spasibo();
		Assert.False(menu.Pozdravlenie_UI.activeSelf);
	}

	[Fact]
	public void Settings_AppliedEveryFrameAndSaved()
	{
		Load("MainMenu", Player);
		var menu = Get<MENU>();
		(menu.tex.value, menu.sha.value, menu.dis.value, menu.cameraDis.value) = (1, 40, 0.5f, 300);
		(menu.sensative_X.value, menu.sensative_Y.value, menu.sensativeAim.value, menu.scal.value) = (2, 3, 0.5f, 1);
		menu.FPS30(); menu.Off_GUI(); menu.Graph_on(); menu.Grass_on(); menu.TouchSitClassic();
		// Slider values are applied on the next frame: texture limit 1, shadow distance 40, LOD
		// bias 0.5, far plane 300, and the three sensitivities.
		Engine.Frame();
		Assert.Equal((1, 40f, 0.5f), (QualitySettings.masterTextureLimit, QualitySettings.shadowDistance, QualitySettings.lodBias));
		Assert.Equal((300f, 2f, 3f, 0.5f, true), (CameraSit.Far, Sensative.x, Sensative.y, Sensative.aimSens, CameraSit.Graph_on_off));
		Assert.Equal(("1280X800", 300f), (menu.resolution_UI.text, PlayerPrefs.GetFloat("cameraDis")));
		string[] saved = { "Tex", "FPS", "Gui", "Gr", "Grass", "TouchSelect" };
		// The toggles are saved as ints in the order of saved: 30 FPS, GUI off as 0, graphics and
		// grass on as 1, and classic touch as 1. The opposite buttons give 60, 1, 0, 0 and 0.
		Assert.Equal(new[] { 1, 30, 0, 1, 1, 1 }, saved.Select(PlayerPrefs.GetInt));
		menu.FPS60(); menu.On_Gui(); menu.Graph_off(); menu.Grass_off(); menu.TouchSitNew();
		Engine.Frame();
		Assert.Equal(new[] { 1, 60, 1, 0, 0, 0 }, saved.Select(PlayerPrefs.GetInt));
		// ContSit asks for the controls scene, and EXIT asks to quit.
		menu.ContSit();
		Assert.Equal("ControlsSit", Application.levelAsked);
		menu.EXIT();
		Assert.True(Application.quitAsked);
	}

	[Theory]
	[InlineData("Sasha", "Sasha")]
	[InlineData("Al", "Noob ")]
	public void Name_KeptOrNoobUnderThreeLetters(string typed, string kept)
	{
		Load("MainMenu", Player);
		Get<MENU>().PL_name_UI.text = typed;
		Engine.Frame();
		// A name under three letters becomes Noob followed by further characters, so only the
		// start is checked. Whatever name is kept is saved as PlayerName.
		Assert.StartsWith(kept, MENU.PL_name);
		Assert.Equal(MENU.PL_name, PlayerPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void LevelUp_AtSliderMaximumRewardsAndSaves()
	{
		Load("MainMenu", Player);
		var menu = Get<MENU>();
		// 99 is below the maximum of 100, so no level is gained.
		MENU.LVL_Slider = 99;
		Engine.Frame();
		Assert.Equal((false, 5), (menu.Pozdravlenie_UI.activeSelf, menu.LVL));
		// 150 passes 100, so level goes from 5 to 6, silver from 100 to 1600, gold from 10 to 15
		// and the maximum from 100 to 700. The 50 above the old maximum carries over.
		MENU.LVL_Slider = 150;
		Engine.Frame();
		Assert.True(menu.Pozdravlenie_UI.activeSelf);
		Assert.Equal((6, 1600, 15, 700f, 50f), (menu.LVL, menu.serebro, menu.zoloto, menu.LVL_Slider_UI.maxValue, MENU.LVL_Slider));
		// Stat reads the server copy, which must match the menu after each level.
		Assert.Equal(new long[] { 6, 1600, 15, 700 }, new[] { "LVL", "SEREBRO", "ZOLOTO", "LVL_Slider_max" }.Select(Stat));
		// 700 reaches the new maximum exactly. Level becomes 7, silver rises by 1600 to 3200, gold
		// by 6 to 21, the maximum becomes 1400, and nothing carries over.
		MENU.LVL_Slider = 700;
		Engine.Frame();
		Assert.Equal((7, 1400f, 0f), (menu.LVL, menu.LVL_Slider_UI.maxValue, MENU.LVL_Slider));
		Assert.Equal(new long[] { 7, 3200, 21, 1400 }, new[] { "LVL", "SEREBRO", "ZOLOTO", "LVL_Slider_max" }.Select(Stat));
	}

	[Fact]
	public void Online_PlayersAndPingShown_ConnectedLeavesRoom()
	{
		// The player count is read during the first frame. Setting it back to 0 afterwards shows
		// that the text is not refreshed without another frame.
		PhotonNetwork.countOfPlayers = 12;
		Load("MainMenu", Player);
		PhotonNetwork.countOfPlayers = 0;
		Assert.Equal("12 :Игроков/Ping: 0", Get<MENU>().CountPlayers_.text);
		// With a room joined, the connect callback leaves it.
		PhotonNetwork.room = new Room();
		Get<MENU>().gameObject.SendMessage("OnConnectedToPhoton");
		Assert.Null(PhotonNetwork.room);
	}

	[Fact]
	public void Shop_BuysThenTakesM4A1()
	{
		Load("MainMenu", "LVL=3", "SEREBRO=5000", "LVL_Slider_max=100");
		var shop = Get<SHOP>();
		// M4A1 costs 4000, so 5000 leaves 1000, which M1911 then spends.
		shop.M4A1();
		Assert.Equal(("M4A1 Цена:4000$", true), (shop.price.text, shop.But_Buy[0].activeSelf));
		shop.M4A1_Buy();
		Assert.Equal((1000, 1000L, 1L), (Get<MENU>().serebro, Stat("SEREBRO"), Stat("M4A1S")));
		shop.M1911_Buy();
		Assert.Equal((0L, 1L, 1L), (Stat("SEREBRO"), Stat("M4A1S"), Stat("M1911")));
		// Buying an M4A1 that is already owned equips it instead. The rifle slot becomes 2, and
		// the button shows its take label.
		shop.M4A1_Buy();
		Engine.Frame();
		Assert.Equal((2, "M4A1-S", "Взять"), (GAME.riffle, shop.riffle_t.text, shop.but_text_m4a1.text));
		Assert.Equal(shop.m4a1, shop.riffle_.GetComponent<Image>().sprite);
		// Upgrade and Test only request a scene change.
		shop.Upgrade();
		Assert.Equal("Upgrade", Application.levelAsked);
		shop.Test();
		Assert.Equal("OfflineMode", Application.levelAsked);
	}

	[Theory]
	[InlineData(3, 5000, 20, false)]
	[InlineData(4, 3000, 20, false)]
	[InlineData(4, 5000, 10, false)]
	[InlineData(4, 5000, 20, true)]
	public void Shop_MP5NeedsLevelSilverAndGold(int level, int silver, int gold, bool bought)
	{
		// MP5 needs level 4, 4000 silver and 20 gold. Each failing row misses exactly one of
		// these, and then nothing changes.
		Load("MainMenu", "LVL=" + level, "SEREBRO=" + silver, "ZOLOTO=" + gold, "LVL_Slider_max=100");
		var shop = Get<SHOP>();
		shop.MP_5();
		// Below level 4, the closed overlay is shown.
		Assert.Equal(level < 4, shop.closed.activeSelf);
		shop.MP5_Buy();
		Assert.Equal((bought ? 1 : 0, bought ? silver - 4000 : silver, bought ? gold - 20 : gold), (Stat("MP5"), Stat("SEREBRO"), Stat("ZOLOTO")));
	}

	[Fact]
	public void ShopNew_InfoBuyTakeByWeaponsList()
	{
		Load("MainMenu", "LVL=4", "SEREBRO=9000", "ZOLOTO=20", "LVL_Slider_max=100");
		var shop = Get<ShopNew>();
		// Info(1) shows the MP5 price and its buy button; each weapon's number is its index in the
		// weapons list.
		shop.Info(1);
		Assert.Equal(("MP5 Цена: 4000C 20G", true), (shop.price.text, shop.weapons[1].but_buy.activeSelf));
		// 9000 silver and 20 gold pay 4000 and 20 for the MP5, and M4A1S at index 2 takes another
		// 4000. Buying an owned index equips that weapon.
		shop.Buy(1);
		Assert.Equal(("MP5 Цена: Куплено", 5000L, 0L, 1L), (shop.price.text, Stat("SEREBRO"), Stat("ZOLOTO"), Stat("MP5")));
		shop.Buy(2);
		Assert.Equal((1000L, 1L, 1L), (Stat("SEREBRO"), Stat("MP5"), Stat("M4A1S")));
		shop.Buy(1);
		Assert.Equal((1, shop.weapons[1].weap_sprite), (GAME.riffle, shop.riffle.sprite));
		shop.Scenes(0);
		Assert.Equal("OfflineMode", Application.levelAsked);
		shop.Scenes(1);
		Assert.Equal("Upgrade", Application.levelAsked);
	}

	[Theory]
	[InlineData(3, 5000, 20)]
	[InlineData(4, 3000, 20)]
	[InlineData(4, 5000, 10)]
	public void ShopNew_LockedOrTooPoorBuysNothing(int level, int silver, int gold)
	{
		Load("MainMenu", "LVL=" + level, "SEREBRO=" + silver, "ZOLOTO=" + gold, "LVL_Slider_max=100");
		var shop = Get<ShopNew>();
		shop.Info(1);
		// A locked weapon shows the level requirement in place of the price; a player without
		// enough money still sees the price.
		Assert.Equal(level < 4 ? "Требуется уровень 4" : "MP5 Цена: 4000C 20G", shop.price.text);
		Assert.Equal(level < 4, shop.closed.activeSelf);
		shop.Buy(1);
		Assert.Equal((0L, (long)silver, (long)gold), (Stat("MP5"), Stat("SEREBRO"), Stat("ZOLOTO")));
	}

	[Theory]
	[InlineData(60, 10)]
	[InlineData(40, 40)]
	public void LuckyBox_OpensOnlyWithEnoughGold(int gold, long left)
	{
		// Box 0 costs 50 gold: 60 leaves 10, while 40 is not enough and stays 40.
		Load("MainMenu", "ZOLOTO=" + gold, "LVL=1", "LVL_Slider_max=100");
		var lucky = Get<RandomCase>();
		Assert.False(lucky.Wait.activeSelf);
		lucky.BuyBox(0);
		Assert.Equal(("Цена открытия: 50 G", true), (lucky.box[0].PriceTextUI.text, lucky.box[0].InfoBox.activeSelf));
		lucky.OpenBox(0);
		// The LuckyBox statistic records RandEnd, and the menu's gold follows the server.
		Assert.Equal((left, left, (long)lucky.RandEnd), (Stat("ZOLOTO"), (long)Get<MENU>().zoloto, Stat("LuckyBox")));
	}

	[Theory]
	[InlineData("500", 10, "5 G", "", 5, 500)]
	[InlineData("500", 2, "5 G", "У вас недостаточно средств для обмена", 2, 0)]
	[InlineData("50", 10, "0", "Недопустимая сумма, минимальное кол-во: 100 серебра", 10, 0)]
	public void Exchange_GoldForSilverAt100To1(string silver, int gold, string shown, string said, long goldLeft, long silverGot)
	{
		// 100 silver buy 1 gold, so 500 needs 5 G. With 10 gold, 5 are left and 500 silver are
		// added; with 2 gold, nothing changes. 50 silver shows 0 and is rejected as below the
		// minimum of 100.
		Load("MainMenu", "ZOLOTO=" + gold, "LVL=1", "LVL_Slider_max=100");
		var exchange = Get<Perevot>();
		exchange.Serebro.text = silver;
		Engine.Frame();
		Assert.Equal(shown, exchange.Gold.text);
		exchange.OK();
		Assert.Equal((said, goldLeft, silverGot), (exchange.Nuzno.text, Stat("ZOLOTO"), Stat("SEREBRO")));
	}

	[Fact]
	public void Donation_UnpaidLogsFailureAndGivesNothing()
	{
		// The unpaid purchase reports through Console output, which is captured here. The original
		// writer is put back in finally even if the load throws.
		var log = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(log);
		try
		{
			Load("MainMenu", Player);
			Get<Danat>().buy();
		}
		finally
		{
			System.Console.SetOut(console);
		}
		Assert.Contains("error 404", log.ToString());
		// No gold is added, and the thanks panel stays hidden.
		Assert.Equal((10, 10L, false), (Get<MENU>().zoloto, Stat("ZOLOTO"), Get<Danat>().spasibo.activeSelf));
	}

	[Fact]
	public void Donation_PaidSavesHundredGoldAndThanks()
	{
		Load("MainMenu", Player);
		// paid is static, so it is set after Load and reset in finally.
		OnePF.OpenIAB.paid = true;
		try
		{
			Get<Danat>().buy();
		}
		finally
		{
			OnePF.OpenIAB.paid = false;
		}
		// One paid purchase adds 100 gold, taking 10 to 110 in both the menu and the server, and
		// shows the thanks panel.
		Assert.Equal((110, 110L, true), (Get<MENU>().zoloto, Stat("ZOLOTO"), Get<Danat>().spasibo.activeSelf));
	}

	[Theory]
	[InlineData(12, 8, 6)]
	[InlineData(5, 3, 2)]
	[InlineData(1, 0, 0)]
	[InlineData(7, 3, 4)]
	[InlineData(40, 8, 20)]
	public void Rank_FromWinAndLose(int win, int lose, int rank)
	{
		Load("MainMenu", "win=" + win, "lose=" + lose, "LVL=1", "LVL_Slider_max=100");
		var rangs = Get<Rangs>();
		// Win_plus keeps the full rank, 20 in the last row, while the sprites stop at index 14.
		// Prev is one below the shown rank but not under 0, and Next is one above but not past 14.
		int top = System.Math.Min(rank, 14);
		Assert.Equal(rangs.rangs_sprite.Select((r, i) => i == top), rangs.rangs_sprite.Select(r => r.activeSelf));
		Assert.Equal((rangs.rangs[System.Math.Max(top - 1, 0)], rangs.rangs[top], rangs.rangs[System.Math.Min(rank + 1, 14)]), (rangs.Prev.sprite, rangs.Have.sprite, rangs.Next.sprite));
		Assert.Equal(rank, Rangs.Win_plus);
	}

	[Theory]
	[InlineData(true, "Ничья! Перезапуск...", "Обновить")]
	[InlineData(false, "Draw! Restarting...", "Refresh")]
	public void Language_ByRusEng(bool russian, string draw, string refresh)
	{
		// Rus_Eng chooses the language of the shared strings, so it is set before the scene loads.
		MENU.Rus_Eng = russian;
		Load("MainMenu", Player);
		Assert.Equal((draw, refresh), (Language.DrawText, Language.Refresh));
	}

	[Fact]
	public void StartVibor_ShowsChosenWeapons()
	{
		(GAME.riffle, GAME.pistol) = (3, 2);
		Load("MainMenu", Player);
		var vibor = Get<StartVibor>();
		// The preview sprites are picked by the chosen rifle index, 3, and pistol index, 2.
		Assert.Equal((vibor.riffles[3], vibor.pistols[2]), (vibor.riffle.sprite, vibor.pistol.sprite));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Tutorial_ShownOnceInPlayersLanguage(bool russian)
	{
		MENU.Rus_Eng = russian;
		Load("MainMenu", Player);
		Assert.Equal((russian, !russian), (Get<Tutorial>().UI_Rus.activeSelf, Get<Tutorial>().UI_Eng.activeSelf));
		// After End_, rebuilding the scene with the same PlayerPrefs shows neither tutorial
		// version.
		Get<Tutorial>().End_();
		Scene.Build("MainMenu");
		Engine.Frame();
		Assert.Equal((false, false), (Get<Tutorial>().UI_Rus.activeSelf, Get<Tutorial>().UI_Eng.activeSelf));
	}
}
