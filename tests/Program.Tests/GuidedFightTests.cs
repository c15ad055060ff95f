using System;
using System.Reflection;
using Xunit;

/// <summary>
/// The tutorial past its first step: the first guided fight (FirstFightInit, userguide step 1)
/// as a new player plays it.
/// </summary>
public class GuidedFightTests : IDisposable
{
	const string Guide = "UI Root/Camera/userguideui/content/";
	const string Attack = "tap UI Root/Camera/fightui/content/RB/content/skillitem/skill0/Btn/Btn0";

	static readonly FieldInfo sGuide = typeof(UserGuideController).GetField("_self", BindingFlags.NonPublic | BindingFlags.Static);
	readonly object mOtherGuide = sGuide.GetValue(null);

	/// <summary>
	/// The other tests' guide comes back, as it was.
	/// </summary>
	public void Dispose()
	{
		sGuide.SetValue(null, mOtherGuide);
	}

	/// <summary>
	/// A new player's first run: the guide lives as long as the process, so it is let go as a new process would.
	/// </summary>
	static void StartNewPlayer()
	{
		sGuide.SetValue(null, null);
		Game.StartInMainCity();
	}

	/// <summary>
	/// A new player follows the guide into the first guided fight (mission 1-1).
	/// </summary>
	static void EnterFirstGuidedFight()
	{
		StartNewPlayer();
		Game.Do("tap " + Guide + "CC/content/NextBtn");
		Game.Do("tap " + Guide + "RB/item_fight");
		Game.Do("wait 1");
		Game.Do("tap " + Guide + "CC/1");
		Game.Do("wait 6");
	}

	/// <summary>
	/// A new player wins the first guided fight and follows the guide into the second (mission 1-2).
	/// </summary>
	static void EnterSecondGuidedFight()
	{
		EnterFirstGuidedFight();
		PlayUntilSettlement();
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/ui/btnnext");
		Game.Do("wait 8");
		Game.Do("tap " + Guide + "RB/item_fight");
		Game.Do("wait 1");
		Game.Do("tap " + Guide + "CC/2");
		Game.Do("wait 6");
	}

	/// <summary>
	/// Taps, every 0.1 s, what the story, the enemy card or the guide shows, else Attack, until the
	/// screen shows until (the settlement by default) or 60 s have passed; returns the screens the
	/// guide showed.
	/// </summary>
	static string PlayUntilSettlement(string until = "newsettlementui")
	{
		string guided = "";
		for (int i = 0; i < 600; i++)
		{
			string screen = Game.Screen();
			if (screen.Contains(until))
			{
				break;
			}
			string command = Attack;
			foreach (string line in screen.Split('\n'))
			{
				if (line.EndsWith(" (tap)") && (line.Contains("storyui") || line.Contains("enemyinfo") || line.Contains("userguideui")))
				{
					command = "tap " + line.Substring(0, line.Length - " (tap)".Length);
					break;
				}
			}
			if (command.Contains("userguideui"))
			{
				guided += screen;
			}
			Game.Do(command);
			Game.Do("wait 0.1");
		}
		return guided;
	}

	[Fact]
	public void TheFirstGuidedFightShowsItsButtonsAndItsWinSavesTheGuidePastIt()
	{
		EnterFirstGuidedFight();

		string guided = PlayUntilSettlement();

		Assert.Contains(Guide + "CC/content/Label \"Tap Attack to strike the monsters.\"", guided);
		Assert.Contains(Guide + "RB/Btn0 (tap)", guided);
		Assert.Contains(Guide + "RB/Btn2 (tap)", guided);
		Assert.Contains(Guide + "RB/Btn3 (tap)", guided);
		Assert.Contains("newsettlementui/content/CC/win/ui/btnnext (tap)", Game.Screen());
		Game.Start(false);
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		// Steps 0-2 passed: the guide goes on with step 3, the second mission.
		Assert.Equal(3, role.GetUserGuideStep());
		// A new player's two Healing Potions, step 0's two (CheckReward), less the one the hp hint had drunk.
		Assert.Equal(3, role.GetItem(4001).itemnum);
	}
	/// <summary>
	/// Mission 1-2 as guide step 3 leads to it after the first guided fight: its round 3 brings the
	/// boss the kill hint waits for, and once he falls the win story ends the fight with the mission
	/// passed.
	/// </summary>
	[Fact]
	public void TheSecondGuidedFightBringsItsBossAndItsWinPassesMission1_2()
	{
		EnterSecondGuidedFight();

		string guided = PlayUntilSettlement() + PlayUntilSettlement();

		Assert.Contains(Guide + "CC/content/Label \"The leader is weakened. Finish him!\"", guided);
		Assert.Contains("newsettlementui/content/CC/win/ui/btnnext (tap)", Game.Screen());
		Game.Start(false);
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		Assert.Equal(4, role.GetUserGuideStep());
		// Chapter 1's next section is 3.
		Assert.Equal(new[] { 1, 3 }, role.GetMissionChapterSection(0));
	}
	/// <summary>
	/// Mission 1-4 as guide step 8 leads to it, after the level-up steps and mission 1-3: the boss's
	/// skill warning brings the hint lighting the super skill, whose reward pays one; the super skill
	/// hits him, and the win saves the guide's last step.
	/// </summary>
	[Fact]
	public void TheThirdGuidedFightsBossWarningBringsTheSuperSkillHint()
	{
		EnterSecondGuidedFight();
		PlayUntilSettlement();
		PlayUntilSettlement();
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/ui/btnnext");
		Game.Do("wait 8");
		// Steps 4-6: the hero's level-up (1000 coins given, 100 spent), the weapon tab, and the
		// weapon's level-up on the button that holds its listener (80 spent, 1000 paid).
		int coins = ServiceManager.ServiceScene.GetMainRole().GetGold();
		foreach (string lit in new[] { "LC/item_role", "RC/btn", "RC/btn_equip", "RC/bg" })
		{
			Game.Do("tap " + Guide + lit);
			Game.Do("wait 2");
		}
		Assert.Contains("equippanel/unfinal/weapon/level \"Lv.2\"", Game.Screen());
		Assert.Equal(coins + 1000 - 100 - 80 + 1000, ServiceManager.ServiceScene.GetMainRole().GetGold());
		// Step 7 lights a mission's Fight: 1-3's, whose win opens 1-4, step 8's fight.
		Game.Do("tap UI Root/Camera/herodetail/content/RT/item_back/pic");
		Game.Do("wait 2");
		Game.Do("tap UI Root/Camera/uimaincity/content/RB/content/item_fight");
		Game.Do("wait 2");
		Game.Do("tap UI Root/Camera/dungeonui2/content/CC/content/normal/1/levels/3");
		Game.Do("wait 2");
		Assert.Contains(Guide + "CC/content/Label \"The monster leader waits in the garden. Let's go!\"", Game.Screen());
		Game.Do("tap " + Guide + "RB/item_fight");
		Game.Do("wait 6");
		PlayUntilSettlement();
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/ui/btnnext");
		Game.Do("wait 8");
		Game.Do("tap UI Root/Camera/dungeonui2/content/CC/content/normal/1/levels/4");
		Game.Do("wait 2");
		Game.Do("tap UI Root/Camera/herodetail/content/RB/item_fight");
		Game.Do("wait 6");

		PlayUntilSettlement(Guide + "CC/content/Label \"The leader is tough! Use the super skill.\"");
		// The hint waits for the boss's skill warning.
		IFightModel boss = FightManager.GetInstance().GetMainBoss();
		Assert.True(boss.GetModel().GetComponent<RoleAction>().GetWarning());
		// The hint lights the Super Skill, spent in the second fight: its tap asks to buy one (answered
		// unpaid), the fight goes on and the hint's reward pays one.
		Game.Do("tap " + Guide + "RB/Btn3");
		Game.Do("wait 1");
		Assert.False(IHelp.GetGamePause());
		Assert.Equal(1, ServiceManager.ServiceScene.GetMainRole().GetItemNum(4006));
		int hp = boss.currentHp;
		// A Healing Potion first: the boss, in his warning, strikes the flying hero unstaggered.
		Game.Do("tap UI Root/Camera/fightui/content/RB/content/skillitem/item0/Btn/Btn3");
		Game.Do("tap UI Root/Camera/fightui/content/RB/content/skillitem/skill3/Btn/Btn3");
		Game.Do("wait 3");
		Assert.True(boss.currentHp < hp);
		PlayUntilSettlement();

		Assert.Contains("newsettlementui/content/CC/win/ui/btnnext (tap)", Game.Screen());
		Game.Start(false);
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		// Steps 0-8 passed; 1-4 won; the hint's Super Skill paid and spent.
		Assert.Equal(9, role.GetUserGuideStep());
		Assert.Equal(new[] { 1, 5 }, role.GetMissionChapterSection(0));
		Assert.Equal(0, role.GetItemNum(4006));
	}
}
