using System;
using Xunit;

/// <summary>
/// The expedition (gamelabelui, FightLabMode, settlementlabui), its ranking
/// (labrankui, Rank_conf) and the pet hang-up (babyhangup, babyhangup_conf).
/// Hang-up fields: 100011 Flower Meadow (owned, cd 1800 s, 1 diamond a minute to finish now;
/// rewards: 4001 x1 or 4305 x2, 500 pet exp, 500-1000 coins), 100012 Moon Lake (50000 coins),
/// 100013 Star Peak (200 diamonds). Pet Puff (3000011) unlocks for 10000 coins.
/// </summary>
public class ExpeditionAndHangupTests
{
	const string City = "UI Root/Camera/uimaincity/content/";
	const string Hangup = "UI Root/Camera/babyhangup/content/";
	const string Scenes = Hangup + "CC/content/sceneitemlist/uigrid/";
	const string Pets = Hangup + "CB/content/tabitemlist/uigrid/";
	const string Lab = "UI Root/Camera/gamelabelui/content/";
	const string Ranks = "UI Root/Camera/labrankui/content/CC/content/";

	static RoleObject Role()
	{
		return ServiceManager.ServiceScene.GetMainRole();
	}

	static int Now()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	static void OpenHangup()
	{
		Game.Do("tap " + City + "LC/content/item_babyhangup");
		Game.Do("wait 1");
	}

	/// <summary>
	/// Unlocks Puff on its tab and sends it to Flower Meadow (the field first, then the pet).
	/// </summary>
	static void SendPuffToFlowerMeadow()
	{
		Role().AddGold(8000);
		OpenHangup();
		Game.Do("tap " + Pets + "0");
		Game.Do("tap " + Scenes + "0/btn");
		Game.Do("tap " + Pets + "0");
		Game.Do("wait 1");
	}

	[Fact]
	public void FieldsBoughtAreSavedAndAPetSentAndFinishedNowBringsItsRewards()
	{
		Game.StartInMainCity();
		Role().AddGold(58000);
		Role().AddDiamond(230);
		OpenHangup();
		Game.Do("tap " + Scenes + "1/btn");
		Game.Do("tap " + Scenes + "2/btn");
		Assert.Equal(2000 + 58000 - 50000, Role().GetGold());
		Assert.Equal(30, Role().GetDiamond());
		Assert.Contains(Scenes + "1/btn/label \"Send a pet\"", Game.Screen());

		// The next login reads both fields from the saved rows.
		Game.Do("wait 3");
		Game.Start(false);
		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");
		Assert.Equal(1, Role().GetBabyHangup(100012).haveType);
		Assert.Equal(1, Role().GetBabyHangup(100013).haveType);
		OpenHangup();
		Assert.Contains(Scenes + "2/btn/label \"Send a pet\"", Game.Screen());

		Game.Do("tap " + Pets + "0");
		Assert.False(Role().GetNpcByNpcId(3000011).isLock);
		Game.Do("tap " + Scenes + "0/btn");
		Game.Do("tap " + Pets + "0");
		BabyHangupObj field = Role().GetBabyHangup(100011);
		Assert.Equal(2, field.currentType);
		Assert.Equal(3000011, field.babyid);
		Assert.InRange(field.startTime, Now() - 5, Now() + 1);
		Assert.Equal(field.startTime + 1800, field.endTime);
		Assert.Contains(Scenes + "0/btn/label \"Finish now\"", Game.Screen());

		Game.Do("wait 1");
		Game.Do("tap " + Scenes + "0/btn");
		Assert.Contains("msgboxui/content/CC/txt \"Spend 30 Diamonds to finish now?\"", Game.Screen());
		Game.Do("tap UI Root/Camera/msgboxui/content/CC/btntre/btnyes");
		Assert.Equal(0, Role().GetDiamond());
		Assert.Equal(1, field.currentType);

		int coins = Role().GetGold();
		int exp = Role().GetBabyExp();
		int potions = Role().GetItemNum(4001);
		int stones = Role().GetItemNum(4305);
		Game.Do("tap " + Scenes + "0/btn");
		Game.Do("wait 1");

		int gained = Role().GetGold() - coins;
		Assert.InRange(gained, 500, 1000);
		Assert.Equal(exp + 500, Role().GetBabyExp());
		Assert.True(Role().GetItemNum(4001) - potions == 1 && Role().GetItemNum(4305) == stones
			|| Role().GetItemNum(4001) == potions && Role().GetItemNum(4305) - stones == 2);
		Assert.Equal(0, field.currentType);
		Assert.Equal(0, field.babyid);
		string screen = Game.Screen();
		Assert.Contains("gainhintui/content/CC/content/ItemList/uigrid/1/name \"x500\"", screen);
		Assert.Contains("gainhintui/content/CC/content/ItemList/uigrid/2/name \"x" + gained + "\"", screen);
		Assert.Contains(Scenes + "0/btn/label \"Send a pet\"", screen);
	}

	[Fact]
	public void OnceTheTimeHasPassedThePetCanBeCollectedFreeAndAPetOnDutyCannotBeSentTwice()
	{
		Game.StartInMainCity();
		SendPuffToFlowerMeadow();
		Game.Do("tap " + Pets + "0");
		Assert.Contains("This pet is already on duty.", Game.Screen());

		// Back after the field's time (the saved end time has passed): the field shows Collect.
		BabyHangupObj field = Role().GetBabyHangup(100011);
		field.endTime = Now() - 1;
		Game.Do("tap " + Hangup + "RT/item_back/pic");
		OpenHangup();
		Assert.Equal(1, field.currentType);
		Assert.Contains(Scenes + "0/btn/label \"Collect\"", Game.Screen());

		// With the screen open, its countdown turns the field to Collect when the time runs out.
		Game.Do("tap " + Scenes + "0/btn");
		Game.Do("tap " + Pets + "0");
		Assert.Equal(2, field.currentType);
		field.endTime = Now() + 5;
		Game.Do("tap " + Hangup + "RT/item_back/pic");
		OpenHangup();
		Assert.Contains(Scenes + "0/btn/label \"Finish now\"", Game.Screen());
		Game.Do("wait 6");
		Assert.Equal(1, field.currentType);
		Assert.Contains(Scenes + "0/btn/label \"Collect\"", Game.Screen());
	}

	/// <summary>
	/// Finish now tapped as soon as the screen opens, before its countdown's first refresh, costs
	/// the minutes left, not the whole cd.
	/// </summary>
	[Fact]
	public void FinishingNowAsTheScreenOpensCostsTheMinutesLeft()
	{
		Game.StartInMainCity();
		SendPuffToFlowerMeadow();
		Role().AddDiamond(30);
		Role().GetBabyHangup(100011).endTime = Now() + 290;
		Game.Do("tap " + Hangup + "RT/item_back/pic");
		Game.Do("tap " + City + "LC/content/item_babyhangup");
		Game.Do("tap " + Scenes + "0/btn");
		Assert.Contains("msgboxui/content/CC/txt \"Spend 5 Diamonds to finish now?\"", Game.Screen());
		Game.Do("tap UI Root/Camera/msgboxui/content/CC/btntre/btnyes");
		Assert.Equal(25, Role().GetDiamond());
	}

	/// <summary>
	/// The revive box's close handler (lose the fight) is not left behind for the next box: after a
	/// revival in a fight, No on the finish-now box only closes it, and loses no fight in the city.
	/// </summary>
	[Fact]
	public void NoOnTheFinishNowBoxAfterARevivalOnlyClosesIt()
	{
		FightSceneTests.EnterMission1_1();
		ServiceManager.AddItem(4005, 1);
		FightSceneTests.CloseEnemyIntro();
		FightManager.GetInstance().CheckHeroDeadEvent();
		Game.Do("tap UI Root/Camera/msgboxui/content/CC/btncontinue");
		Game.Do("tap UI Root/Camera/fightui/content/CT/stop");
		Game.Do("tap UI Root/Camera/pauseui/content/CC/btnclose");
		Game.Do("wait 3");
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/lose/ui/btnreturn");
		Game.Do("wait 8");
		SendPuffToFlowerMeadow();

		Game.Do("tap " + Scenes + "0/btn");
		Game.Do("tap UI Root/Camera/msgboxui/content/CC/btntre/btnno");
		Game.Do("wait 3");
		string screen = Game.Screen();
		Assert.Contains(Scenes + "0/btn/label \"Finish now\"", screen);
		Assert.False(IHelp.GetFightOver());
		Assert.False(IHelp.GetGamePause());
	}

	[Fact]
	public void WithoutEnoughDiamondsNeitherACooldownIsClearedNorAFieldBought()
	{
		Game.StartInMainCity();
		SendPuffToFlowerMeadow();

		Game.Do("tap " + Scenes + "0/btn");
		Game.Do("tap UI Root/Camera/msgboxui/content/CC/btntre/btnyes");
		Game.Do("wait 1");
		Assert.Equal(2, Role().GetBabyHangup(100011).currentType);
		string screen = Game.Screen();
		Assert.Contains("hintui(Clone)/Label \"Not enough diamonds. Get more?\"", screen);
		Assert.Contains("UI Root/Camera/diamondshopui", screen);
		Assert.Contains(Scenes + "0/btn/label \"Finish now\"", screen);

		Game.Do("tap " + Scenes + "2/btn");
		Assert.Equal(0, Role().GetBabyHangup(100013).haveType);
		Assert.Equal(0, Role().GetDiamond());
		Assert.Contains(Scenes + "2/btn/dia/label \"200\"", Game.Screen());
	}

	static void OpenExpedition()
	{
		Game.Do("tap " + City + "LC/content/item_challenge");
		Game.Do("wait 1");
	}

	/// <summary>
	/// The player clears each round by tapping Attack until its monsters are dead, then gives up
	/// through the pause screen, which ends the run as a loss in the next round.
	/// </summary>
	static void ClearARoundAndGiveUp(int rounds)
	{
		FightManager fight = FightManager.GetInstance();
		for (int i = 0; i < rounds; i++)
		{
			// The round's monsters come out after its delay, one by one.
			for (int t = 0; t < 40 && (fight.GetEnemyCount() == 0 || EnemyWaveManager.GetInstance().Starting()); t++)
			{
				Game.Do("wait 0.25");
			}
			for (int t = 0; t < 400 && fight.GetEnemyCount() > 0; t++)
			{
				Game.Do("tap UI Root/Camera/fightui/content/RB/content/skillitem/skill0/Btn/Btn0");
				Game.Do("wait 0.1");
			}
		}
		Game.Do("tap UI Root/Camera/fightui/content/CT/stop");
		Game.Do("tap UI Root/Camera/pauseui/content/CC/btnclose");
		Game.Do("wait 3");
	}

	[Fact]
	public void ARunSpendsTheDaysTryLoadsTheExpeditionFightAndItsEndPaysTheLastRoundCleared()
	{
		Game.StartInMainCity();
		OpenExpedition();
		Assert.Contains(Lab + "RB/count/num \"Runs left today: 1\"", Game.Screen());

		Game.Do("tap " + Lab + "RB/btn");
		Assert.Equal(0, Role().GetLabLeftCount());
		Game.Do("wait 6");
		Assert.Equal("Fight03", UnityEngine.Application.loadedLevelName);
		Assert.IsType<FightLabMode>(FightManager.GetInstance().GetFightMode());
		Assert.Contains("fightui/content/RB/content/LabelWave \"Wave 1/10\"", Game.Screen());

		ClearARoundAndGiveUp(1);
		// Round 1 (mission_label_conf): 200 coins and 5 lab points.
		string screen = Game.Screen();
		Assert.Contains("settlementlabui/content/CC/panel/round_panel/num \"1\"", screen);
		Assert.Contains("settlementlabui/content/CC/panel/reward_panel/gold/num \"200\"", screen);
		Assert.Contains("settlementlabui/content/CC/panel/reward_panel/exp/num \"5\"", screen);
		Assert.Contains("settlementlabui/content/RT/point/num \"5\"", screen);
		Assert.Equal(2200, Role().GetGold());
		Assert.Equal(5, Role().GetLabPoint());
		Assert.Equal(1, Role().GetPassNum());

		// No run left: Again only hints; Next goes back to the main city.
		Game.Do("tap UI Root/Camera/settlementlabui/content/CC/panel/btn_panel/again_btn");
		Assert.Contains("hintui(Clone)/Label \"No expedition runs left today.\"", Game.Screen());
		Game.Do("tap UI Root/Camera/settlementlabui/content/CC/panel/btn_panel/next_btn");
		Game.Do("wait 5");
		Assert.Equal("Main", UnityEngine.Application.loadedLevelName);
		Assert.Contains(City + "CT/content/item_gold/num \"2,200\"", Game.Screen());
	}

	[Fact]
	public void AgainReturnsToTheExpeditionAndAWorseRunPaysNothingAndKeepsTheBestResult()
	{
		Game.StartInMainCity();
		OpenExpedition();
		Game.Do("tap " + Lab + "RB/btn");
		Game.Do("wait 6");
		ClearARoundAndGiveUp(2);
		Assert.Equal(2, Role().GetPassNum());
		int coins = Role().GetGold();

		// A new day's run (as the day change at login gives), then Again: back to the expedition.
		Role().FreshLabCount();
		Game.Do("tap UI Root/Camera/settlementlabui/content/CC/panel/btn_panel/again_btn");
		Game.Do("wait 5");
		string screen = Game.Screen();
		Assert.Contains(Lab + "RB/count/num \"Runs left today: 1\"", screen);
		Assert.Contains(Lab + "RT/point/num \"10\"", screen);

		Game.Do("tap " + Lab + "RB/btn");
		Game.Do("wait 6");
		ClearARoundAndGiveUp(0);
		Assert.Contains("settlementlabui/content/CC/panel/round_panel/num \"0\"", Game.Screen());
		Assert.Equal(coins, Role().GetGold());
		Assert.Equal(10, Role().GetLabPoint());
		Assert.Equal(2, Role().GetPassNum());
		Game.Do("tap UI Root/Camera/settlementlabui/content/CC/panel/btn_panel/next_btn");
		Game.Do("wait 5");
	}

	/// <summary>
	/// A run to the record's round in more time keeps the record's time (the ranking puts the
	/// shorter time first).
	/// </summary>
	[Fact]
	public void ASlowerRunToTheSameRoundKeepsTheRecordTime()
	{
		Game.StartInMainCity();
		Role().SetPassNum(1);
		Role().SetPassTime(1);
		OpenExpedition();
		Game.Do("tap " + Lab + "RB/btn");
		Game.Do("wait 6");
		ClearARoundAndGiveUp(1);
		Assert.Contains("settlementlabui/content/CC/panel/round_panel/num \"1\"", Game.Screen());
		Assert.Equal(1, Role().GetPassNum());
		Assert.Equal(1, Role().GetPassTime());
	}

	[Fact]
	public void WithNoRunLeftTheStartShowsTheHintOrTheVipOffer()
	{
		Game.StartInMainCity();
		Role().UseLabCount();
		OpenExpedition();
		Assert.Contains(Lab + "RB/count/num \"Runs left today: 0\"", Game.Screen());

		Game.Do("tap " + Lab + "RB/btn");
		Game.Do("wait 1");
		Assert.Contains("hintui(Clone)/Label \"No expedition runs left today.\"", Game.Screen());
		Assert.Equal(1, Role().GetLabCount());
		Game.Do("wait 4");
		Assert.Equal("Main", UnityEngine.Application.loadedLevelName);

		// The real-money version offers VIP (a second run a day) to a player without it.
		GameConfig.SetGreenVersion(0);
		try
		{
			Game.Do("tap " + Lab + "RB/btn");
			Game.Do("wait 1");
		}
		finally
		{
			GameConfig.SetGreenVersion(1);
		}
		Assert.Contains("UI Root/Camera/vipchargegift", Game.Screen());
		Assert.Equal(1, Role().GetLabCount());
	}

	[Fact]
	public void TheRankingListsRankConfWithThePlayerPlacedByRoundsThenTime()
	{
		Game.StartInMainCity();
		OpenExpedition();
		Game.Do("tap " + Lab + "RC/rank");
		Game.Do("wait 1");
		string screen = Game.Screen();
		Assert.Contains(Ranks + "itemlist/uigrid/0/rank/name \"Lily\"", screen);
		Assert.Contains(Ranks + "itemlist/uigrid/9/rank/name \"Fern\"", screen);
		Assert.Contains(Ranks + "itemlist/uigrid/10/rank/name \"舞法天女\"", screen);
		Assert.Contains(Ranks + "myrank/label \"My rank: 11\"", screen);
		// Rank_conf's moves: Lily 0 the same, Rose 1 up, Daisy 2 down.
		Assert.Contains(Ranks + "itemlist/uigrid/0/rank/rankchange [rank_balance]", screen);
		Assert.Contains(Ranks + "itemlist/uigrid/1/rank/rankchange [rank_up]", screen);
		Assert.Contains(Ranks + "itemlist/uigrid/2/rank/rankchange [rank_down]", screen);

		// 10 rounds in 10:50: ahead of Hazel's 10 rounds in 11:40, behind Jasmine's 12.
		Role().SetLabRank(10, 650);
		Game.Do("tap " + Ranks + "bg/btn/closebtn");
		Game.Do("tap " + Lab + "RC/rank");
		Game.Do("wait 1");
		screen = Game.Screen();
		Assert.Contains(Ranks + "itemlist/uigrid/8/rank/name \"舞法天女\"", screen);
		Assert.Contains(Ranks + "itemlist/uigrid/8/rank/time \"00:10:50\"", screen);
		Assert.Contains(Ranks + "itemlist/uigrid/9/rank/name \"Hazel\"", screen);
		Assert.Contains(Ranks + "myrank/label \"My rank: 9\"", screen);
	}
}
