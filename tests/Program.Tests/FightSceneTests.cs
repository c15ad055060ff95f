using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The fight from the start: the main city's fight button, the dungeon's first section, the fight
/// scene Fight01 loaded with FightLevelMode (its scene objects played by the host as the scene held
/// them), and the screens the fight opens. FightTests holds mission 1-1's star rules.
/// </summary>
public class FightSceneTests : IDisposable
{
	/// <summary>
	/// A fight still open after a test is given up and left as the game leaves it (back to Main), so
	/// the next game starts outside a fight.
	/// </summary>
	public void Dispose()
	{
		if (SwitchLevel.GetCurrentSceneName().Contains("Fight"))
		{
			FightManager.GetInstance().FightLose();
			SwitchLevel.LoadLevel("Main");
			Game.Do("wait 6");
		}
	}

	internal static RoleObject EnterMission1_1(bool fresh = true)
	{
		if (fresh)
		{
			Game.StartInMainCity();
		}
		Game.Do("tap UI Root/Camera/uimaincity/content/RB/content/item_fight");
		Game.Do("wait 1");
		Game.Do("tap UI Root/Camera/dungeonui2/content/CC/content/normal/1/levels/1");
		Game.Do("wait 6");
		return ServiceManager.ServiceScene.GetMainRole();
	}

	internal static void CloseEnemyIntro()
	{
		Game.Do("tap UI Root/Camera/enemyinfo/content/CC/content/prop/btn2");
		Game.Do("wait 1");
	}

	[Fact]
	public void TheFirstSectionLoadsTheFightSceneWithItsHudAndTheEnemyIntro()
	{
		EnterMission1_1();

		Assert.Equal("Fight01", Application.loadedLevelName);
		Assert.IsType<FightLevelMode>(FightManager.GetInstance().GetFightMode());
		string screen = Game.Screen();
		Assert.Contains("fightui/content/CT/SectionLabel \"1-1 Town Gate\"", screen);
		Assert.Contains("fightui/content/RB/content/LabelWave \"Wave 1/2\"", screen);
		Assert.Contains("enemyinfo/content/CC/content/name \"Sprout Imp\"", screen);
		Assert.Equal(600, FightManager.GetInstance().GetMainHero().currentHp);
	}

	/// <summary>
	/// The charms (fightbuff_conf index 0 attack, 1 hp, 2 power, as the fight's start reads them):
	/// the attack and power charms chosen in the dungeon are each spent once and applied, +10% attack
	/// and 10 power; the hp charm, not chosen, is neither spent nor applied.
	/// </summary>
	[Fact]
	public void TheAttackAndPowerCharmsChosenAreSpentAndAppliedAtTheFightsStart()
	{
		Game.StartInMainCity();
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		int attack = role.GetHeroAttack(role.GetNpcByNpcId(3000001));
		Game.Do("tap UI Root/Camera/uimaincity/content/RB/content/item_fight");
		Game.Do("wait 1");
		Game.Do("tap UI Root/Camera/dungeonui2/content/CB/buffpanel/buff0/pic");
		Game.Do("tap UI Root/Camera/dungeonui2/content/CB/buffpanel/buff2/pic");
		Assert.Contains("buffpanel/buff2/label \"Power +10%\"", Game.Screen());
		Game.Do("tap UI Root/Camera/dungeonui2/content/CC/content/normal/1/levels/1");
		Game.Do("wait 6");

		IFightModel hero = FightManager.GetInstance().GetMainHero();
		Assert.Equal(600, hero.currentHp);
		Assert.Equal(attack * 11 / 10, hero.attack);
		Assert.Equal(10, FightHeroController.getInstance().GetMpBuff());
		// The new player's 6 attack, 2 hp and 9 power charms.
		Assert.Equal(5, role.GetItemNum(4302));
		Assert.Equal(2, role.GetItemNum(4303));
		Assert.Equal(8, role.GetItemNum(4304));
	}

	[Fact]
	public void ClosingTheEnemyIntroResumesTheFightAndTheFirstWaveComes()
	{
		EnterMission1_1();
		Assert.True(IHelp.GetGamePause());

		CloseEnemyIntro();
		Game.Do("wait 2");

		Assert.False(IHelp.GetGamePause());
		string screen = Game.Screen();
		Assert.DoesNotContain("enemyinfo", screen);
		Assert.Contains("fightui/content/CT/TimeLabel \"02:5", screen);
		// Wave 1 of mission 1-1: two Sprout Imps at the first part's creators.
		Assert.Equal(2, FightManager.GetInstance().GetEnemyModels().Count);
		Assert.All(FightManager.GetInstance().GetEnemyModels(), e => Assert.Equal("Sprout Imp", e.name));
	}

	[Fact]
	public void PauseStopsTheFightContinueResumesItAndGivingUpLosesIt()
	{
		RoleObject role = EnterMission1_1();
		CloseEnemyIntro();

		Game.Do("tap UI Root/Camera/fightui/content/CT/stop");
		Assert.True(IHelp.GetGamePause());
		Assert.Contains("pauseui/content/CC/btncontinue (tap)", Game.Screen());
		Game.Do("tap UI Root/Camera/pauseui/content/CC/btncontinue");
		Assert.False(IHelp.GetGamePause());
		Assert.DoesNotContain("pauseui", Game.Screen());

		Game.Do("tap UI Root/Camera/fightui/content/CT/stop");
		Game.Do("tap UI Root/Camera/pauseui/content/CC/btnclose");
		Game.Do("wait 3");

		string screen = Game.Screen();
		Assert.Contains("newsettlementui/content/CC/lose/ui/btnreturn (tap)", screen);
		Assert.DoesNotContain("newsettlementui/content/CC/win", screen);
		Assert.Equal(2000, role.GetGold());
		Assert.Equal(0, role.GetUserMission(0, 1).sections[0].star);
	}

	[Fact]
	public void OnTheHerosDeathARevivalStoneRevivesHimAndIsSpent()
	{
		RoleObject role = EnterMission1_1();
		ServiceManager.AddItem(4005, 1);
		CloseEnemyIntro();

		// As FightManager.RemoveMode does when the hero's model leaves the fight.
		FightManager.GetInstance().CheckHeroDeadEvent();
		Assert.Contains("msgboxui/content/CC/txt \"Use a Revive Stone to fight on? (You have 1)\"", Game.Screen());
		Game.Do("tap UI Root/Camera/msgboxui/content/CC/btncontinue");
		Game.Do("wait 1");

		Assert.Equal(0, role.GetItemNum(4005));
		Assert.False(IHelp.GetFightOver());
		Assert.False(IHelp.GetGamePause());
		Assert.DoesNotContain("newsettlementui", Game.Screen());
	}

	[Fact]
	public void WithoutAStoneTheReviveAsksBillingAndTheUnpaidAnswerLosesTheFight()
	{
		RoleObject role = EnterMission1_1();
		CloseEnemyIntro();

		FightManager.GetInstance().CheckHeroDeadEvent();
		string screen = Game.Screen();
		Assert.Contains("reliveui/content/CC/LabelMoney \"6 yuan\"", screen);
		Game.Do("tap UI Root/Camera/reliveui/content/CC/btnok");
		Game.Do("wait 3");

		screen = Game.Screen();
		Assert.DoesNotContain("reliveui", screen);
		Assert.Contains("newsettlementui/content/CC/lose/ui/btnreturn (tap)", screen);
		Assert.Equal(0, role.GetItemNum(4005));
		Assert.Equal(0, role.GetUserMission(0, 1).sections[0].star);
	}

	[Fact]
	public void AWonFightPaysTheMissionAndItsNextButtonGoesBackToMain()
	{
		RoleObject role = EnterMission1_1();
		CloseEnemyIntro();

		// The last wave beaten ends the fight here.
		FightManager.GetInstance().FightWinEvent();
		Game.Do("wait 6");

		Assert.Equal(2000 + 300 + 200 + 300 + 500, role.GetGold());
		Assert.Equal(3, role.GetUserMission(0, 1).sections[0].star);
		// Mission 1-1 has no pet: the lose panel and the catch panel stay hidden.
		string screen = Game.Screen();
		Assert.DoesNotContain("newsettlementui/content/CC/lose", screen);
		Assert.DoesNotContain("win/baby", screen);
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/ui/btnnext");
		Game.Do("wait 8");

		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Contains("uimaincity", Game.Screen());
	}

	/// <summary>
	/// Mission 1-1 won at three stars, its settlement's Next back to the dungeon, and mission 1-2
	/// (which has a pet to catch) entered and won at three stars too: 6 of chapter 1's stars.
	/// </summary>
	internal static RoleObject WinMissions1_1And1_2(bool fresh = true)
	{
		RoleObject role = EnterMission1_1(fresh);
		CloseEnemyIntro();
		FightManager.GetInstance().FightWinEvent();
		Game.Do("wait 6");
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/ui/btnnext");
		Game.Do("wait 8");
		Game.Do("tap UI Root/Camera/dungeonui2/content/CC/content/normal/1/levels/2");
		Game.Do("wait 6");
		CloseEnemyIntro();
		FightManager.GetInstance().FightWinEvent();
		Game.Do("wait 6");
		return role;
	}

	[Fact]
	public void TheFirstPetCatchOfTheDayIsFreeAndGrantsWhatItsRollHits()
	{
		// The catch is offered for a pet the player has seen in the pets list (its locked row, which
		// the main city's first preload in a process also makes).
		Game.StartInMainCity();
		Game.Do("tap UI Root/Camera/uimaincity/content/LC/content/item_baby");
		Game.Do("tap UI Root/Camera/herodetail/content/RT/item_back/pic");
		RoleObject role = WinMissions1_1And1_2(false);
		int gold = role.GetGold();
		int items = role.GetItemNum(4305);
		Assert.Contains("win/baby/btncoin/Coin \"Free\"", Game.Screen());
		Assert.DoesNotContain("newsettlementui/content/CC/lose", Game.Screen());

		// This seed rolls 2486: babycatch 1's item range (1000-5000), two of item 4305.
		UnityEngine.Random.InitState(1);
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/baby/btncoin");
		Game.Do("wait 2");

		Assert.Equal(gold, role.GetGold());
		Assert.Equal(items + 2, role.GetItemNum(4305));
		Assert.Equal(2, role.GetBabyNum());
		Assert.Contains("win/baby/btncoin/Coin \"500\"", Game.Screen());
	}

	[Fact]
	public void SixStarsOpenTheChapterChestWhichGrantsItsRewardsOnce()
	{
		RoleObject role = WinMissions1_1And1_2();
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/ui/btnnext");
		Game.Do("wait 8");
		int gold = role.GetGold();
		int potions = role.GetItemNum(4001);
		Assert.Contains("dungeonui2/content/LB/rewardpanel/star/num \"Stars: 6/18\"", Game.Screen());

		Game.Do("tap UI Root/Camera/dungeonui2/content/LB/rewardpanel/reward/pic");

		// Chest 0 of chapter 1: 5000 coins, two HP potions and a Moon Ribbon, in slots 1-3.
		string screen = Game.Screen();
		Assert.Contains("giftitems/1/num \"5000\"", screen);
		Assert.Contains("giftitems/2/num \"2\"", screen);
		Assert.Contains("giftitems/3/num \"1\"", screen);
		Assert.DoesNotContain("giftitems/4", screen);
		Game.Do("tap UI Root/Camera/starrewardui/content/CC/content/giftitems/1");
		Assert.Contains("itemdetailui/content/CC/name \"Coins +5000\"", Game.Screen());
		Game.Do("tap UI Root/Camera/itemdetailui/mask");
		Game.Do("tap UI Root/Camera/starrewardui/content/CC/okbtn");
		Game.Do("wait 1");

		Assert.Equal(gold + 5000, role.GetGold());
		Assert.Equal(potions + 2, role.GetItemNum(4001));
		Assert.Single(role.GetItems().FindAll(i => i.itemid == 5002));
		Game.Do("tap UI Root/Camera/dungeonui2/content/LB/rewardpanel/reward/pic");
		Game.Do("tap UI Root/Camera/starrewardui/content/CC/okbtn");
		Game.Do("wait 1");
		Assert.Equal(gold + 5000, role.GetGold());
		Assert.Single(role.GetItems().FindAll(i => i.itemid == 5002));

		// The claim is in the saved row: a returning player's chapter has chest 0 taken.
		Game.Start(false);
		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");
		Assert.StartsWith("1_0", ServiceManager.ServiceScene.GetMainRole().GetUserMission(0, 1).award_geted);
	}
}
