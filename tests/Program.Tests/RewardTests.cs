using System;
using Xunit;

/// <summary>
/// Sign-in, daily tasks and point chests, achievements, level gifts.
/// </summary>
public class RewardTests
{
	const string City = "UI Root/Camera/uimaincity/content/";
	const string Signin = "UI Root/Camera/signinui/content/CC/content/";
	const string Tasks = "UI Root/Camera/tasksui/content/CC/";
	const string RoleUp = "UI Root/Camera/herodetail/content/RC/heoinfopanel/proppanel/unlock/level/unfinal/btn";
	const string Gift = "UI Root/Camera/upgradereward/content/CC/";

	static RoleObject Role()
	{
		return ServiceManager.ServiceScene.GetMainRole();
	}

	static void LogIn()
	{
		Game.Start(false);
		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");
	}

	static string Today()
	{
		DateTime now = DateTime.Now;
		return now.Year + "-" + now.Month + "-" + now.Day;
	}

	[Fact]
	public void SigningGrantsTheFirstDayOnceADay()
	{
		Game.StartInMainCity();
		// A new process starts with the sign-in screen's flag unset; this one ran other games before.
		SigninController.getInstance().isSignin = false;

		Game.Do("tap " + City + "LC/content/item_signin");
		Assert.Contains("signinui/content/CC/content/ItemList/list/1/common/label \"x2000\"", Game.Screen());
		Game.Do("tap " + Signin + "btn/signinbtn");
		Game.Do("wait 3");

		Assert.Equal(4000, Role().GetGold());
		Assert.Equal(new[] { "1-0" }, Role().GetSignList());
		Assert.Equal(1, Role().GetSignCount());
		Assert.Equal(Today(), Role().GetLastSigniin());

		// Later the same day, in a new run: the screen's button is shut and a tap grants nothing.
		LogIn();
		Game.Do("tap " + City + "LC/content/item_signin");
		Game.Do("tap " + Signin + "btn/signinbtn");
		Game.Do("wait 1");
		Assert.Equal(4000, Role().GetGold());
		Assert.Equal(1, Role().GetSignCount());
	}

	[Fact]
	public void ANewDaySignsTheNextDayOnly()
	{
		Game.StartInMainCity();
		SigninController.getInstance().isSignin = false;
		// Signed day 1 yesterday.
		Role().AddSignList("1-0");
		Role().SetSignCount(1);
		Role().SetLastSignin("2000-1-1");
		ServiceManager.UpdateUserSign();
		Role().SetLastLogin("2000-1-1");
		ServiceManager.UpdateUserLastLogin();
		Game.Do("wait 2");

		LogIn();
		Game.Do("tap " + City + "LC/content/item_signin");
		Game.Do("tap " + Signin + "btn/signinbtn");
		Game.Do("wait 3");

		// Day 2's potions, not day 1's coins again.
		Assert.Equal(2000, Role().GetGold());
		Assert.Equal(2 + 3, Role().GetItemNum(4001));
		Assert.Equal(new[] { "1-0", "2-0" }, Role().GetSignList());
		Assert.Equal(2, Role().GetSignCount());
	}

	[Fact]
	public void HeroLevelUpsAdvanceTheDailyTaskAndItsClaimGrantsOnce()
	{
		Game.StartInMainCity();
		for (int i = 0; i < 3; i++)
		{
			Game.Do("tap " + City + "CB/content/item_heroup");
		}
		Game.Do("tap " + City + "LC/content/item_mission");

		string screen = Game.Screen();
		Assert.Contains("everydaytask0/info/desc \"Level up a hero 3 times. (points +10)\"", screen);
		Assert.Contains("everydaytask0/info/progressl2 \"3/3\"", screen);
		Game.Do("tap " + Tasks + "everydaytasklist/UIGrid/everydaytask0/btnget");
		Game.Do("wait 1");

		// 2000 - (100 + 200 + 300) for the level-ups, + 2000 for the task.
		Assert.Equal(3400, Role().GetGold());
		Assert.Equal(10, Role().GetTaskIntegral());
		Assert.Equal(2, Role().GetUserTaskInfo(4).tag);
		screen = Game.Screen();
		Assert.Contains("treasurebox/Label2 \"10/100\"", screen);
		Assert.DoesNotContain("btnget", screen);
	}

	/// <summary>
	/// Every daily task done, as the game reports each (CheckUserEverydayTask: types 1-5, 7, 8), and
	/// claimed: the day's 100 points, and each point chest grants once.
	/// </summary>
	[Fact]
	public void TheDailyTasksMake100PointsEachChestGrantsOnceAndANewDayStartsAgain()
	{
		Game.StartInMainCity();
		foreach (int type in new[] { 1, 2, 3, 4, 5, 7, 8 })
		{
			ServiceManager.CheckUserEverydayTask(type, 3);
		}
		Game.Do("tap " + City + "LC/content/item_mission");
		for (int i = 0; i < 7; i++)
		{
			Game.Do("tap " + Tasks + "everydaytasklist/UIGrid/everydaytask0/btnget");
		}
		Game.Do("wait 1");
		Assert.Contains("treasurebox/Label2 \"100/100\"", Game.Screen());
		// The tasks' 9000 coins, 10 diamonds and a potion.
		Assert.Equal(2000 + 9000, Role().GetGold());
		Assert.Equal(10, Role().GetDiamond());
		Assert.Equal(2 + 1, Role().GetItemNum(4001));

		for (int i = 0; i < 4; i++)
		{
			Game.Do("tap " + Tasks + "content/treasurebox/btn");
		}
		Game.Do("wait 1");

		// The 30 chest (5000 coins, 2 potions), the 60 chest (20 diamonds, a super skill scroll) and
		// the 100 chest (50 diamonds, a star crystal), each once.
		Assert.Equal(11000 + 5000, Role().GetGold());
		Assert.Equal(10 + 20 + 50, Role().GetDiamond());
		Assert.Equal(3 + 2, Role().GetItemNum(4001));
		Assert.Equal("30,60,100,", Role().GetTaskTreasureStr());
		// The claims' saves, queued one per 16 frames, are all written.
		Game.Do("wait 15");

		Role().SetLastLogin("2000-1-1");
		ServiceManager.UpdateUserLastLogin();
		Game.Do("wait 2");
		LogIn();
		Assert.Equal(0, Role().GetTaskIntegral());
		Assert.Empty(Role().GetTaskTreasure());
		Assert.Equal(80, Role().GetDiamond());
	}

	[Fact]
	public void AReachedAchievementIsClaimedFromItsTabAndStaysClaimed()
	{
		Game.StartInMainCity();
		for (int i = 0; i < 4; i++)
		{
			Game.Do("tap " + City + "CB/content/item_heroup");
		}
		Game.Do("tap " + City + "LC/content/item_mission");
		Game.Do("tap " + Tasks + "content/achievementtaskbtn");

		Assert.Contains("achievementtask0/info/desc \"Raise a hero to level 5.\"", Game.Screen());
		Game.Do("tap " + Tasks + "achievementtasklist/UIGrid/achievementtask0/btnget");
		Game.Do("wait 4");

		// 2000 - 1000 for the level-ups, + 5000.
		Assert.Equal(6000, Role().GetGold());
		Assert.Equal(2, Role().GetUserTaskInfo(401).tag);

		LogIn();
		Assert.Equal(6000, Role().GetGold());
		Assert.Equal(2, Role().GetUserTaskInfo(401).tag);
		Game.Do("tap " + City + "LC/content/item_mission");
		Game.Do("tap " + Tasks + "content/achievementtaskbtn");
		string screen = Game.Screen();
		Assert.Contains("\"Raise a hero to level 10.\"", screen);
		Assert.DoesNotContain("\"Raise a hero to level 5.\"", screen);
	}

	/// <summary>
	/// The hero detail's level-up with the version switch at 0 (as the remote config sets it): the
	/// first tap offers the paid max level instead, which the player closes.
	/// </summary>
	static void LevelUpInDetail(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Game.Do("tap " + RoleUp);
			Game.Do("wait 1.1");
		}
	}

	[Fact]
	public void TheFreeLevelFiveGiftIsClaimedOnce()
	{
		GameConfig.SetGreenVersion(0);
		try
		{
			Game.StartInMainCity();
			Game.Do("tap " + City + "LC/content/item_role");
			LevelUpInDetail(1);
			Game.Do("tap UI Root/Camera/upgrade/content/CC/content/closebtn");
			LevelUpInDetail(3);
			Assert.DoesNotContain("upgradereward", Game.Screen());

			LevelUpInDetail(1);
			string screen = Game.Screen();
			Assert.Contains("upgradereward/content/CC/bbg/Label \"Your hero reached level 5: a free reward.\"", screen);
			Assert.Contains("upgradereward/content/CC/content1/btn (tap)", screen);
			Assert.Equal(5, Role().GetHeroAwardLevel());
			// Tapped twice before it closes, it still grants once.
			Game.Do("tap " + Gift + "content1/btn");
			Game.Do("tap " + Gift + "content1/btn");
			Game.Do("wait 1");

			Assert.Equal(20, Role().GetDiamond());
			Assert.Equal(2 + 2, Role().GetItemNum(4001));
			Assert.DoesNotContain("upgradereward", Game.Screen());
		}
		finally
		{
			GameConfig.SetGreenVersion(1);
		}
	}

	[Fact]
	public void ThePaidLevelTenGiftGrantsOnlyOnItsPayment()
	{
		GameConfig.SetGreenVersion(0);
		try
		{
			Game.StartInMainCity();
			Role().AddGold(3000);
			Game.Do("tap " + City + "LC/content/item_role");
			LevelUpInDetail(1);
			Game.Do("tap UI Root/Camera/upgrade/content/CC/content/closebtn");
			LevelUpInDetail(4);
			Game.Do("tap " + Gift + "closebtn");
			LevelUpInDetail(5);
			Assert.Contains("upgradereward/content/CC/content2/btn2/Label 1 \"10 yuan\"", Game.Screen());

			// The billing stand-in answers unpaid: the gift stays, nothing lands.
			Game.Do("tap " + Gift + "content2/btn2");
			Game.Do("wait 1");
			Assert.Contains("upgradereward/content/CC/content2/btn2", Game.Screen());
			Assert.Equal(500, Role().GetGold());
			Assert.Equal(0, Role().GetBabyExp());

			CSharpRoot.Instance.PayCallBack(IAPPropID.GetId("Update_Charge"), "force/uinew/chargegift/upgradereward");
			Game.Do("wait 4");
			Assert.DoesNotContain("upgradereward", Game.Screen());

			LogIn();
			Assert.Equal(500 + 100000, Role().GetGold());
			Assert.Equal(50000, Role().GetBabyExp());
		}
		finally
		{
			GameConfig.SetGreenVersion(1);
		}
	}
}
