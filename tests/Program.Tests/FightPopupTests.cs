using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The fight's popups as a player meets them: mission 1-4's round story and boss, mission 1-5's
/// chariot-skill trial at the start and its pack offer at the end; and the revive after a real
/// death in play. FightSceneTests holds the enemy intro.
/// </summary>
public class FightPopupTests : IDisposable
{
	const string Attack = "tap UI Root/Camera/fightui/content/RB/content/skillitem/skill0/Btn/Btn0";
	const string CloseIntro = "tap UI Root/Camera/enemyinfo/content/CC/content/prop/btn2";
	const string Chariot = "tap UI Root/Camera/fightui/content/RB/content/skillitem/skill1/Btn/Btn1";

	public void Dispose()
	{
		new FightSceneTests().Dispose();
	}

	/// <summary>
	/// A new player in the dungeon; the first sections up to last won (each by the fight's win, as its
	/// last wave's death ends it) and their settlements' Next back to the dungeon.
	/// </summary>
	static RoleObject WinSectionsUpTo(int last)
	{
		Game.StartInMainCity();
		Game.Do("tap UI Root/Camera/uimaincity/content/RB/content/item_fight");
		Game.Do("wait 1");
		for (int section = 1; section <= last; section++)
		{
			Game.Do("tap UI Root/Camera/dungeonui2/content/CC/content/normal/1/levels/" + section);
			Game.Do("wait 6");
			Game.Do(CloseIntro);
			FightManager.GetInstance().FightWinEvent();
			Game.Do("wait 6");
			Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/ui/btnnext");
			Game.Do("wait 8");
		}
		return ServiceManager.ServiceScene.GetMainRole();
	}

	/// <summary>
	/// Taps attack every 0.1 s (closing an enemy intro when one shows) until done holds.
	/// </summary>
	static void AttackUntil(Func<bool> done)
	{
		for (int i = 0; i < 600 && !done(); i++)
		{
			Game.Do(Attack);
			Game.Do("wait 0.1");
			if (i % 20 == 19 && !Game.Screen().Contains("storyui"))
			{
				Game.Do(CloseIntro);
			}
		}
	}

	[Fact]
	public void MissionFoursBossRoundOpensWithItsStoryTheBossIntroAndTheBossBannerAndItsWinOffersItsPack()
	{
		WinSectionsUpTo(3);
		Game.Do("tap UI Root/Camera/dungeonui2/content/CC/content/normal/1/levels/4");
		Game.Do("wait 6");
		// A seed the hero wins rounds 1 and 2 with.
		UnityEngine.Random.InitState(1);

		// Rounds 1 and 2 beaten: round 3 has story 2 (roundstorys "3-2"), which pauses the fight.
		AttackUntil(() => Game.Screen().Contains("storyui/content/CB/content/Next"));
		Game.Do("wait 1");
		Assert.True(IHelp.GetGamePause());
		Assert.Contains("storyui/content/CB/content/Name \"Bramble King\"", Game.Screen());
		Game.Do("tap UI Root/Camera/storyui/content/CB/content/Next");
		Assert.Contains("storyui/content/CB/content/Label \"Who dares to dance in my garden?\"", Game.Screen());
		for (int i = 0; i < 3; i++)
		{
			Game.Do("tap UI Root/Camera/storyui/content/CB/content/Next");
		}
		Game.Do("wait 1");

		// Then round 3's intro (enemyinfo "3-1000004"), and on its close the boss comes with its banner.
		string screen = Game.Screen();
		Assert.DoesNotContain("storyui", screen);
		Assert.Contains("enemyinfo/content/CC/content/name \"Bramble King\"", screen);
		Assert.True(IHelp.GetGamePause());
		Game.Do(CloseIntro);
		Game.Do("wait 1.5");
		Assert.False(IHelp.GetGamePause());
		Assert.Contains("UI Root/Camera/bossui/content/CC/content/Top", Game.Screen());
		Assert.Contains(FightManager.GetInstance().GetEnemyModels(), e => e.name == "Bramble King");
		Game.Do("wait 3");
		Assert.DoesNotContain("bossui", Game.Screen());

		// With the version switch at 0 the win offers show_award's pack (1009, 300 diamonds).
		// Unpaid, nothing is granted; the win is saved and 1-5 opens.
		GameConfig.SetGreenVersion(0);
		try
		{
			FightManager.GetInstance().FightWinEvent();
			Game.Do("wait 6");
			Assert.Contains("fightawardui/content/CC/item1/Label \"300\"", Game.Screen());
			Game.Do("tap UI Root/Camera/fightawardui/content/CC/btnok");
			Game.Do("tap UI Root/Camera/fightawardui/content/CC/btnclose");
		}
		finally
		{
			GameConfig.SetGreenVersion(1);
		}
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		Assert.Equal(0, role.GetDiamond());
		Assert.Equal(new[] { 1, 5 }, role.GetMissionChapterSection(0));
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/ui/btnnext");
		Game.Do("wait 8");
		Assert.Contains("normal/1/levels/5 (tap)", Game.Screen());
		Assert.DoesNotContain("normal/1/levels/5/lock", Game.Screen());
	}

	static RoleObject EnterMission1_5AndTakeTheTrial()
	{
		RoleObject role = WinSectionsUpTo(4);
		Game.Do("tap UI Root/Camera/dungeonui2/content/CC/content/normal/1/levels/5");
		Game.Do("wait 6");
		Assert.True(IHelp.GetGamePause());
		Assert.Contains("tryuseui/content/CC/name \"Chariot Skill\"", Game.Screen());
		Assert.Contains("tryuseui/content/CC/desc1 \"Try the chariot skill in this mission!\"", Game.Screen());
		Game.Do("tap UI Root/Camera/tryuseui/content/CC/btnok");
		return role;
	}

	/// <summary>
	/// try_obj "0-0": a player without chariot charges is lent two, offered before the fight starts.
	/// Each charge's chariot (skill 4005) hits every enemy on screen: the first clears wave 1, the
	/// second wave 2; at the end (the version switch at its default) the win is settled at once.
	/// </summary>
	[Fact]
	public void MissionFivesChariotTrialLendsTwoChargesThatClearTheFight()
	{
		RoleObject role = EnterMission1_5AndTakeTheTrial();
		Assert.False(IHelp.GetGamePause());
		Assert.Equal(2, FightManager.GetInstance().GetCarSkillNum());
		Assert.Contains("skillitem/skill1/Btn/Label \"2\"", Game.Screen());

		Game.Do(Chariot);
		Game.Do("wait 4");
		string screen = Game.Screen();
		Assert.Contains("skillitem/skill1/Btn/Label \"1\"", screen);
		Assert.Contains("fightui/content/RB/content/LabelWave \"Wave 2/2\"", screen);
		Game.Do(Chariot);
		Game.Do("wait 8");

		Assert.Contains("newsettlementui/content/CC/win/ui/btnnext (tap)", Game.Screen());
		Assert.True(role.GetUserMission(0, 1).sections[4].star > 0);
		Assert.Equal(0, role.GetCarSkill());
		// The win cut the second chariot short: its end clears the skill flag the guided fights wait on.
		Assert.False(FightSkillManager.GetInstance().GetSkillState());
	}

	/// <summary>
	/// The chariot's cinematic takes the stick away; its return (4005 has no return effect) gives it
	/// back, and the stick walks the hero again.
	/// </summary>
	[Fact]
	public void AfterTheChariotTheStickWalksTheHeroAgain()
	{
		EnterMission1_5AndTakeTheTrial();
		Game.Do(Chariot);
		Game.Do("wait 4");
		Transform hero = FightManager.GetInstance().GetMainHero().mModel.transform;
		Vector3 from = hero.position;
		Game.Do("drag UI Root/InputManager 100 0");
		Game.Do("wait 1");
		Game.Do("tap UI Root/InputManager");
		Assert.True(hero.position.x > from.x + 2);
	}

	/// <summary>
	/// With the version switch off, the trial's end offers the chariot pack first: unpaid, the
	/// fight's result (here given up) follows and no charge is granted.
	/// </summary>
	[Fact]
	public void WithTheVersionSwitchOffTheTrialsEndOffersThePackAndUnpaidTheResultFollows()
	{
		RoleObject role = EnterMission1_5AndTakeTheTrial();
		GameConfig.SetGreenVersion(0);
		try
		{
			Game.Do("tap UI Root/Camera/fightui/content/CT/stop");
			Game.Do("tap UI Root/Camera/pauseui/content/CC/btnclose");
			Game.Do("wait 1");
			Assert.Contains("carskillui/content/CC/btnok (tap)", Game.Screen());
			Assert.DoesNotContain("newsettlementui", Game.Screen());

			Game.Do("tap UI Root/Camera/carskillui/content/CC/btnok");
			Game.Do("wait 3");
		}
		finally
		{
			GameConfig.SetGreenVersion(1);
		}

		string screen = Game.Screen();
		Assert.DoesNotContain("carskillui", screen);
		Assert.Contains("newsettlementui/content/CC/lose/ui/btnreturn (tap)", screen);
		Assert.Equal(0, role.GetUserMission(0, 1).sections[4].star);
		Assert.Equal(0, role.GetCarSkill());
	}

	/// <summary>
	/// The revive in play: the hero left idle falls to the imps; the stone brings him back from death to
	/// his full HP and the imps' hits land on him again.
	/// </summary>
	[Fact]
	public void AHeroKilledInPlayIsRevivedByTheStoneAndFightsOn()
	{
		Game.StartInMainCity();
		ServiceManager.AddItem(4005, 1);
		Game.Do("tap UI Root/Camera/uimaincity/content/RB/content/item_fight");
		Game.Do("wait 1");
		Game.Do("tap UI Root/Camera/dungeonui2/content/CC/content/normal/1/levels/1");
		Game.Do("wait 6");
		Game.Do(CloseIntro);
		IFightModel hero = FightManager.GetInstance().GetMainHero();
		for (int i = 0; i < 60 && !Game.Screen().Contains("msgboxui"); i++)
		{
			Game.Do("wait 1");
		}
		Assert.True(hero.IsDie());

		Game.Do("tap UI Root/Camera/msgboxui/content/CC/btncontinue");
		Game.Do("wait 0.1");
		Assert.Equal(0, ServiceManager.ServiceScene.GetMainRole().GetItemNum(4005));
		Assert.False(hero.IsDie());
		Assert.Equal(600, hero.currentHp);
		Game.Do("wait 3");
		Assert.InRange(hero.currentHp, 1, 599);
		Assert.False(IHelp.GetFightOver());
	}
}
