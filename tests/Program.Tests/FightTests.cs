using System.Collections;
using System.Globalization;
using Xunit;

/// <summary>
/// Mission 1-1's star rules as the fight code drives them: FightManager.SetCarbon (the dungeon's
/// section tap) makes the FightLevelMode, the fight's timer and models report through
/// FightManager.CheckStar, and the last wave ends in FightLevelMode.FightWin, without loading the
/// fight scene (FightSceneTests load it).
/// Mission 1-1: star 1 clear (+200), star 2 within 90 s (+300), star 3 hp above half (+500), drop 300.
/// </summary>
public class FightTests
{
	static FightLevelMode StartMission1_1()
	{
		// SetCarbon replaces a mode only after the fight scene has run its Init, so a mode already
		// made (FightManager outlives a game restart here) is set again as SetCarbon sets it.
		FightLevelMode mode = FightManager.GetInstance().GetFightMode() as FightLevelMode;
		if (mode == null)
		{
			FightManager.GetInstance().SetCarbon(0, 1, 1);
			mode = (FightLevelMode)FightManager.GetInstance().GetFightMode();
		}
		else
		{
			mode.SetData(0, 1, 1);
		}
		mode.ShowStarCon();
		return mode;
	}

	[Fact]
	public void TheFightButtonOpensChapter1WithItsStarChest()
	{
		Game.StartInMainCity();

		Game.Do("tap UI Root/Camera/uimaincity/content/RB/content/item_fight");
		Game.Do("wait 1");

		string screen = Game.Screen();
		Assert.Contains("dungeonui2/content/CC/content/normal/1/levels/1 (tap)", screen);
		Assert.Contains("dungeonui2/content/LB/rewardpanel/star/num \"Stars: 0/18\"", screen);
		Assert.Contains("dungeonui2/content/LB/rewardpanel/reward/pic [boxcolose] (tap)", screen);
	}

	[Fact]
	public void AWinPastTheStarTimeSavesTwoStarsAndALaterWinPaysOnlyTheMissingStar()
	{
		Game.StartInMainCity();
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();

		FightLevelMode mode = StartMission1_1();
		FightManager.GetInstance().CheckStar(StarConTypes.TimeNum, 91);
		mode.FightWin();
		Game.Do("wait 3");

		Assert.Equal(2000 + 300 + 200 + 500, role.GetGold());
		Assert.Equal(2, role.GetUserMission(0, 1).sections[0].star);
		string screen = Game.Screen();
		Assert.Contains("newsettlementui/content/CC/win/ui/con1/yes", screen);
		Assert.DoesNotContain("newsettlementui/content/CC/win/ui/con2/yes", screen);

		SettleFightController.getInstance().DestroyUI();
		StartMission1_1().FightWin();
		Game.Do("wait 3");

		Assert.Equal(3000 + 300 + 300, role.GetGold());
		Assert.Equal(3, role.GetUserMission(0, 1).sections[0].star);
	}

	[Fact]
	public void TheHeroFallingBelowHalfHpLosesTheHpStar()
	{
		Game.StartInMainCity();
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();

		FightLevelMode mode = StartMission1_1();
		// As IFightModel reports the hero's hp: its type and hp / max hp.
		FightManager.GetInstance().CheckStar(StarConTypes.HpNum, new ArrayList { FightInfo.PLAYER, 0.4f });
		mode.FightWin();
		Game.Do("wait 3");

		Assert.Equal(2000 + 300 + 200 + 300, role.GetGold());
		Assert.Equal(2, role.GetUserMission(0, 1).sections[0].star);
		string screen = Game.Screen();
		Assert.Contains("win/ui/con3/Label_con \"Keep HP above 50%\"", screen);
		Assert.DoesNotContain("win/ui/con3/yes", screen);
	}

	/// <summary>
	/// star_con's "0-0.5" is read the same on a device whose decimal separator is a comma: a hero
	/// still at 90% hp keeps the hp star.
	/// </summary>
	[Fact]
	public void OnACommaDecimalDeviceAHeroAboveHalfHpKeepsTheHpStar()
	{
		Game.StartInMainCity();
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			FightLevelMode mode = StartMission1_1();
			FightManager.GetInstance().CheckStar(StarConTypes.HpNum, new ArrayList { FightInfo.PLAYER, 0.9f });
			mode.FightWin();
			Game.Do("wait 3");
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}

		Assert.Equal(3, role.GetUserMission(0, 1).sections[0].star);
	}
}
