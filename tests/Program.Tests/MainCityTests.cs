using UnityEngine;
using Xunit;

/// <summary>
/// The main city, the notice, the settings, the gift code and the tutorial, as a player runs them.
/// </summary>
public class MainCityTests
{
	const string City = "UI Root/Camera/uimaincity/content/";
	const string Settings = "UI Root/Camera/adjustmentsui/content/CC/content/";
	const string Guide = "UI Root/Camera/userguideui/content/";

	static void LogIn()
	{
		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");
	}

	[Fact]
	public void MainCityShowsTheSavedRowAndTheArrowsWalkRoundTheHeroes()
	{
		Game.StartInMainCity();
		ServiceManager.ServiceScene.GetMainRole().AddDiamond(30);
		ServiceManager.AddNPC(3000002);
		Game.Do("wait 1");
		Game.Start(false);
		LogIn();

		string screen = Game.Screen();
		Assert.Contains(City + "CC/content/fightpower/Label2 \"Aria\"", screen);
		Assert.Contains(City + "CC/content/fightpower/Label1 \"Lv.1\"", screen);
		Assert.Contains(City + "CT/content/item_gold/num \"2,000\"", screen);
		Assert.Contains(City + "CT/content/item_diamond/num \"30\"", screen);

		// Bella is owned: no price. A second tap while she walks in is not taken.
		Game.Do("tap " + City + "CC/content/rightbtn");
		Game.Do("tap " + City + "CC/content/rightbtn");
		screen = Game.Screen();
		Assert.Contains(City + "CC/content/fightpower/Label2 \"Bella\"", screen);
		Assert.DoesNotContain(City + "CB/content/item_shop", screen);

		Game.Do("wait 4");
		Game.Do("tap " + City + "CC/content/leftbtn");
		Assert.Contains(City + "CC/content/fightpower/Label2 \"Aria\"", Game.Screen());

		// Left of the first hero is the last one, not owned: its price shows.
		Game.Do("wait 4");
		Game.Do("tap " + City + "CC/content/leftbtn");
		screen = Game.Screen();
		Assert.Contains(City + "CC/content/fightpower/Label2 \"Elsa\"", screen);
		Assert.Contains(City + "CB/content/item_shop/label \"30 yuan\"", screen);
		// Showing a hero saves its weapon: the write lands before this process's next game.
		Game.Do("wait 1");
	}

	[Fact]
	public void ClosingTheNoticeGoesOnToTheSignIn()
	{
		// A player past the guide's first step, as it saves that step's last tap.
		Game.StartInMainCity();
		ServiceManager.ServiceScene.GetMainRole().UpdateGuideStepInfo(0, 2);
		Game.Do("wait 1");
		Host.Quit();

		string output = ConfigTests.RunWithConfigStandIn("tap UI Root/Camera/loginui/StartBtn\nwait 6\nscreen\ntap UI Root/Camera/noticeui/content/CC/btnclose\nwait 1\nscreen\n");
		int second = output.LastIndexOf("\nUI Root\n");

		Assert.Contains("noticeui/content/CC/GameObject/LabelTitle \"Welcome to Flower Town\"", output.Substring(0, second));
		string screen = output.Substring(second);
		Assert.DoesNotContain("noticeui", screen);
		Assert.Contains("UI Root/Camera/signinui/content/CC/content/btn/signinbtn (tap)", screen);
	}

	[Fact]
	public void SettingsAreSavedAndANewRunReadsThemBack()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "RT/content/item_setting/setup");
		Game.Do("tap " + Settings + "music/swich/on");
		Game.Do("tap " + Settings + "quality/down/kuang");
		Assert.Equal(0, PlayerPrefs.GetInt("game_music", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("game_effect", -1));

		Game.Start(false);
		Assert.Equal(0, IHelp.GetMusic());
		Assert.Equal(1, IHelp.GetEffect());
		Assert.Equal(1, IHelp.GetSound());
		LogIn();
		Game.Do("tap " + City + "RT/content/item_setting/setup");

		string screen = Game.Screen();
		Assert.Contains(Settings + "music/swich/off (tap)", screen);
		Assert.DoesNotContain(Settings + "music/swich/on", screen);
		Assert.Contains(Settings + "yinxiao/swich/on (tap)", screen);
		Assert.Contains(Settings + "quality/down/kuang/dian", screen);
		Assert.DoesNotContain(Settings + "quality/zhong/kuang/dian", screen);
	}

	[Fact]
	public void TheSecondGiftCodeGrantsItsPackIntoTheSavedRow()
	{
		Game.StartInMainCity();
		int potions = ServiceManager.ServiceScene.GetMainRole().GetItem(4001).itemnum;
		int supers = ServiceManager.ServiceScene.GetMainRole().GetItem(4006).itemnum;

		// The redemption service's answer for the code "dl10002": pack 2002.
		CSharpRoot.Instance.ExchangeCallBack("dl10002");
		string screen = Game.Screen();
		Assert.Contains("\"You got Diamonds*50 Coins*10000 ", screen);
		Assert.Contains(City + "CT/content/item_gold/num \"12,000\"", screen);
		Assert.Contains(City + "CT/content/item_diamond/num \"50\"", screen);
		// Only the two codes grant: any other answer of the service gives nothing.
		CSharpRoot.Instance.ExchangeCallBack("dl10003");
		Game.Do("wait 1");
		Game.Start(false);
		LogIn();

		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		Assert.Equal(12000, role.GetGold());
		Assert.Equal(50, role.GetDiamond());
		Assert.Equal(potions + 5, role.GetItem(4001).itemnum);
		Assert.Equal(supers + 2, role.GetItem(4006).itemnum);
	}

	[Fact]
	public void TheGuideLeadsANewPlayerToMission1AndSavesTheStepWithItsReward()
	{
		// A new player's first run, in a process of its own as on a device (the guide lives as long as the process).
		Game.Start(true);
		Host.Quit();
		string screen = ConfigTests.RunWithConfigStandIn("tap UI Root/Camera/loginui/StartBtn\nwait 6\nscreen\n"
			+ "tap " + Guide + "CC/content/NextBtn\nscreen\n"
			+ "tap " + Guide + "RB/item_fight\nwait 1\nscreen\n"
			+ "tap " + Guide + "CC/1\nwait 1\n");

		InOrder(screen,
			Guide + "CC/content/Label \"Monsters are attacking Flower Town!\"",
			Guide + "CC/content/Label \"Tap Fight to stop them.\"",
			Guide + "RB/item_fight (tap)",
			Guide + "CC/content/Label \"Take two Healing Potions and choose the first mission.\"",
			Guide + "CC/1/num \"Mission 1\"");
		// A player on the guide's first step gets no sign-in either.
		Assert.DoesNotContain("signinui", screen);

		Game.Start(false);
		LogIn();
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		Assert.Equal(1, role.GetUserGuideStep());
		// A new player's two Healing Potions and the step's two.
		Assert.Equal(4, role.GetItem(4001).itemnum);
	}

	[Fact]
	public void AGuideStepLeftBeforeItsLastTapStartsOverInTheNextRun()
	{
		Game.Start(true);
		Host.Quit();
		ConfigTests.RunWithConfigStandIn("tap UI Root/Camera/loginui/StartBtn\nwait 6\n"
			+ "tap " + Guide + "CC/content/NextBtn\ntap " + Guide + "RB/item_fight\nwait 1\n");

		string screen = ConfigTests.RunWithConfigStandIn("tap UI Root/Camera/loginui/StartBtn\nwait 6\nscreen\n");

		Assert.Contains(Guide + "CC/content/Label \"Monsters are attacking Flower Town!\"", screen);
		Assert.Contains(City + "RB/content/item_fight (tap)", screen);
	}

	static void InOrder(string screen, params string[] lines)
	{
		int at = 0;
		foreach (string line in lines)
		{
			at = screen.IndexOf(line, at);
			Assert.True(at >= 0, line);
		}
	}
}
