/*
 * Drives the shops and paid packs as a player does: it taps through the main city with Game.Do,
 * reads the screen dump and then checks the role through ServiceManager. Most purchase tests run
 * in the same order. They tap the buy button and assert nothing changed, call Paid to deliver the
 * paid answer, then call Saved, which restarts the game on its stored data and logs in so the
 * asserts read what the next run loads. Role is read again after each restart rather than kept,
 * since Saved returns the role the new run holds. The test that sets GameConfig's green version to
 * 0 sets it back to 1 in a finally block, so a failed assert can't leave it at 0.
 */
using Xunit;

/// <summary>
/// The shops and paid packs, from the main city's buttons. Billing's stand-in answers every
/// try unpaid (CSharpRoot.PayCallBack("-1", ...)), so a try grants nothing; the granted branch is shown
/// by the test's own PayCallBack with the item's pay id (IAPPropID), as the SDK answers a paid try.
/// </summary>
public class ShopAndPackTests
{
	const string City = "UI Root/Camera/uimaincity/content/";
	const string Shop = "UI Root/Camera/shopping/content/CC/content/";

	/// <summary>
	/// Fetched on every call rather than stored, so code that runs after Game.Start reads the role
	/// of the run then in progress.
	/// </summary>
	static RoleObject Role()
	{
		return ServiceManager.ServiceScene.GetMainRole();
	}

	// The billing SDK's answer to a paid try.
	static void Paid(string key, string uipath)
	{
		// IAPPropID.GetId turns the readable key into the pay id the callback expects. uipath is
		// the path of the UI the test bought from, and each caller passes the one it tapped.
		CSharpRoot.Instance.PayCallBack(IAPPropID.GetId(key), uipath);
		Game.Do("wait 1");
	}

	// The shop's gift tab, from the main city.
	static void OpenGiftTab()
	{
		Game.Do("tap " + City + "LC/content/item_shop");
		Game.Do("wait 1");
		Game.Do("tap " + Shop + "btn/giftbtn");
		Game.Do("wait 1");
	}

	// The game started again on the saved data: the player's row as the next login reads it.
	static RoleObject Saved()
	{
		// The wait before the restart gives the grant's pending save time to be written. Without
		// it, the new run could load the row as it was before the grant.
		Game.Do("wait 1");
		Game.Start(false);
		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");
		return Role();
	}

	[Fact]
	public void TheCoinShopListsMoneyConfAndGrantsCoinsOnlyWhenPaid()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "CT/content/item_gold/btn");
		Game.Do("wait 1");
		string screen = Game.Screen();
		Assert.Contains("goldshopui/content/CC/content/ItemList/uiGrid/0/num \"20000 Coins\"", screen);
		Assert.Contains("goldshopui/content/CC/content/ItemList/uiGrid/4/num \"500000 Coins\"", screen);
		Assert.Contains("goldshopui/content/CC/content/ItemList/uiGrid/4/on/btn/label \"30 yuan\"", screen);

		// Only the unpaid answer follows this tap, so the starting 2000 coins stay as they are.
		Game.Do("tap UI Root/Camera/goldshopui/content/CC/content/ItemList/uiGrid/3/on/btn");
		Game.Do("wait 1");
		Assert.Equal(2000, Role().GetGold());

		// 2000 starting coins + 300000 from the Coin_300000 pack = 302000 in the saved row.
		Paid("Coin_300000", "force/uinew/goldshopui/goldshopui");
		Assert.Equal(302000, Saved().GetGold());
	}

	[Fact]
	public void TheDiamondShopShowsTheVipStepAndGrantsDiamondsOnlyWhenPaid()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "CT/content/item_diamond/btn");
		Game.Do("wait 1");
		string screen = Game.Screen();
		Assert.Contains("diamondshopui/content/CC/content/ItemList/uiGrid/4/num \"500 Diamonds\"", screen);
		// VIP 0, and 30 yuan (vip_conf) to VIP 1.
		Assert.Contains("diamondshopui/content/CC/content/btn/vipbtn/vipnum [v00]", screen);
		Assert.Contains("diamondshopui/content/CC/content/tbg/table/num1 [v03]", screen);
		Assert.Contains("diamondshopui/content/CC/content/tbg/table/num [v00]", screen);

		// The unpaid answer leaves the diamonds at the new player's 0.
		Game.Do("tap UI Root/Camera/diamondshopui/content/CC/content/ItemList/uiGrid/2/on/btn");
		Game.Do("wait 1");
		Assert.Equal(0, Role().GetDiamond());

		// 0 diamonds + 150 from the Gold_150 pack = 150.
		Paid("Gold_150", "force/uinew/diamondshopui/diamondshopui");
		Assert.Equal(150, Saved().GetDiamond());
	}

	// Mission 1-2 (its baby_catch is 1) won, as FightTests drives it (the fight scene can't load
	// here): the settle screen opens with its pet catch. The player comes to a fight through the
	// hero screen, whose pet list gives the role its locked pets.
	static void WinMission1_2()
	{
		Game.Do("tap " + City + "LC/content/item_baby");
		Game.Do("wait 1");
		// In a process where no level fight has been set up, the mode is null or of another type,
		// so the cast with as gives null. SetCarbon then sets one up, and the direct cast relies
		// on it being a FightLevelMode. Both branches pass the same three arguments, so the win is
		// for the same mission either way.
		FightLevelMode mode = FightManager.GetInstance().GetFightMode() as FightLevelMode;
		if (mode == null)
		{
			FightManager.GetInstance().SetCarbon(0, 1, 2);
			mode = (FightLevelMode)FightManager.GetInstance().GetFightMode();
		}
		else
		{
			mode.SetData(0, 1, 2);
		}
		// FightWin opens the settle screen with its catch, and the wait lets it appear before the
		// test taps it.
		mode.FightWin();
		Game.Do("wait 3");
	}

	[Fact]
	public void ACoinCatchBeyondThePlayersCoinsOffersPack1052WhileItIsBuyable()
	{
		Game.StartInMainCity();
		Role().SetBabyNum(0);
		WinMission1_2();
		// Adding the balance's negation empties it (2000 + -2000 = 0), so the coin catch costs
		// more than the player has and the pack is offered instead.
		Role().AddGold(-Role().GetGold());

		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/baby/btncoin");
		Game.Do("wait 1");

		string screen = Game.Screen();
		// The same dragonnewgift UI opens from the main city's dragon button showing texture1.
		// texture2 shows it came up for pack 1052 here.
		Assert.Contains("dragonnewgift/content/CC/content/bg/bbg/texture2", screen);
		Assert.Contains("dragonnewgift/content/CC/content/btn/trandes/nowLabel \"Now 20 yuan\"", screen);
		Assert.Equal(0, Role().GetGold());
	}

	[Fact]
	public void OncePack1052IsBoughtTheQuickChargeOpensAndGrantsItsCoinsWhenPaid()
	{
		Game.StartInMainCity();
		// Marks pack 1052 as bought, so the same coin catch opens the quick charge instead of the
		// pack.
		Role().SetAstrictshop("1052");
		Role().SetBabyNum(0);
		WinMission1_2();
		Role().AddGold(-Role().GetGold());

		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/baby/btncoin");
		Game.Do("wait 1");
		Assert.Contains("notdiamondshopui/content/CC/content/btn/label \"20 yuan\"", Game.Screen());
		Game.Do("tap UI Root/Camera/notdiamondshopui/content/CC/content/btn");
		Game.Do("wait 1");
		Assert.Equal(0, Role().GetGold());

		Paid("Coin_300000", "force/uinew/chargegift/notdiamondshopui");
		// Coins were emptied to 0, so the Coin_300000 grant leaves exactly 300000.
		Assert.Equal(300000, Saved().GetGold());
	}

	[Fact]
	public void BellaBoughtWithCoinsIsUnlockedAndTooFewCoinsOpenTheCoinShop()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "LC/content/item_shop");
		Game.Do("wait 1");
		Game.Do("tap " + Shop + "itemlist/uigrid/hero/1/btn");
		Game.Do("wait 1");
		Assert.Contains("gift2ui/content/CC/cost/costdiamond/num \"20000\"", Game.Screen());

		// The player's 2000 coins are short of the 20000 price, so the ok button opens the coin
		// shop and the hero stays locked.
		Game.Do("tap UI Root/Camera/gift2ui/content/CC/btnok");
		Game.Do("wait 1");
		Assert.Contains("UI Root/Camera/goldshopui/content/CC/content/btn/closebtn (tap)", Game.Screen());
		Assert.True(Role().GetNpcByNpcId(3000002).isLock);

		Game.Do("tap UI Root/Camera/goldshopui/content/CC/content/btn/closebtn");
		// 2000 + 18000 = 20000, exactly the price, so the next ok goes through.
		Role().AddGold(18000);
		Game.Do("tap UI Root/Camera/gift2ui/content/CC/btnok");
		Game.Do("wait 1");
		Assert.Contains(Shop + "itemlist/uigrid/hero/1/already", Game.Screen());

		RoleObject saved = Saved();
		Assert.False(saved.GetNpcByNpcId(3000002).isLock);
		// 20000 coins spent; pack 1027 adds 10000.
		Assert.Equal(10000, saved.GetGold());
	}

	[Fact]
	public void ACrownBoughtWithLabPointsIsAriasDecoration()
	{
		Game.StartInMainCity();
		// Exactly the 300 the first debris item costs, so the purchase leaves 0 lab points.
		Role().AddLabPoint(300);
		Game.Do("tap " + City + "LC/content/item_shop");
		Game.Do("wait 1");
		Game.Do("tap " + Shop + "btn/debrisbtn");
		Game.Do("wait 1");
		Assert.Contains(Shop + "itemlist/uigrid/debris/0/Label2 \"300/300\"", Game.Screen());

		Game.Do("tap " + Shop + "itemlist/uigrid/debris/0/btn");
		Game.Do("wait 1");
		Assert.Contains(Shop + "itemlist/uigrid/debris/0/Label2 \"Owned\"", Game.Screen());

		RoleObject saved = Saved();
		Assert.Equal(0, saved.GetLabPoint());
		Assert.Equal(1, saved.GetNpcByNpcId(3000001).decoid);
	}

	[Fact]
	public void TooFewLabPointsBuyNothing()
	{
		Game.StartInMainCity();
		// One point short of 300: the hint shows, and both the points and the decoration stay
		// unchanged in the saved row.
		Role().AddLabPoint(299);
		Game.Do("tap " + City + "LC/content/item_shop");
		Game.Do("wait 1");
		Game.Do("tap " + Shop + "btn/debrisbtn");
		Game.Do("wait 1");
		Game.Do("tap " + Shop + "itemlist/uigrid/debris/0/btn");
		Game.Do("wait 1");

		Assert.Contains("hintui(Clone)/Label \"Not enough lab points.\"", Game.Screen());
		RoleObject saved = Saved();
		Assert.Equal(299, saved.GetLabPoint());
		Assert.Equal(0, saved.GetNpcByNpcId(3000001).decoid);
	}

	[Fact]
	public void TheGiftTabsCharmPackGrantsItsItemsOnceWhenPaid()
	{
		Game.StartInMainCity();
		// Read before buying because a new player already holds some of the item, so the check is
		// on the difference of 5.
		int charms = Role().GetItemNum(4302);
		OpenGiftTab();
		Assert.Contains(Shop + "itemlist/uigrid/gift/1/Label1 \"Charm Pack\"", Game.Screen());

		Game.Do("tap " + Shop + "itemlist/uigrid/gift/1/btn");
		Game.Do("wait 1");
		Assert.Contains("manydragonsgift/content/CC/content/bg/tbg/biaotoufont \"Charm Pack\"", Game.Screen());
		Game.Do("tap UI Root/Camera/manydragonsgift/content/CC/content/btn/btn");
		Game.Do("wait 1");
		Assert.Equal(charms, Role().GetItemNum(4302));

		Paid("Suit_Charge", "force/uinew/chargegift/manydragonsgift");
		Assert.DoesNotContain(Shop + "itemlist/uigrid/gift/1/xiangou", Game.Screen());

		RoleObject saved = Saved();
		Assert.Equal(charms + 5, saved.GetItemNum(4302));
		// Each pack bought in these tests is checked this way by its id after one paid purchase,
		// with the same expected result of false.
		Assert.False(saved.CheckGiftShopOverCount("1029", 1));
	}

	[Fact]
	public void TheGiftTabsFourPetsPackShowsItsPetsAndUnlocksThemWhenPaid()
	{
		Game.StartInMainCity();
		// The pets list gives the role its locked pets, as the main city's first preload in a process does.
		Game.Do("tap " + City + "LC/content/item_baby");
		// Leaves the hero detail again, so the shop opens from the main city.
		Game.Do("tap UI Root/Camera/herodetail/content/RT/item_back/pic");
		OpenGiftTab();
		Game.Do("tap " + Shop + "itemlist/uigrid/gift/2/btn");
		Game.Do("wait 1");
		string screen = Game.Screen();
		Assert.Contains("manydragonsgift/content/CC/content/bg/tbg/biaotoufont \"Four Pets Pack\"", screen);
		Assert.Contains("manydragonsgift/content/CC/content/two/name0 \"Puff\"", screen);
		Assert.Contains("manydragonsgift/content/CC/content/two/name1 \"Spark\"", screen);
		Game.Do("tap UI Root/Camera/manydragonsgift/content/CC/content/btn/btn");
		Game.Do("wait 1");
		// One of the pack's pets, still locked after the unpaid tap. After payment both ids
		// checked below are unlocked.
		Assert.True(Role().GetNpcByNpcId(3000015).isLock);

		Paid("Baby_Four", "force/uinew/chargegift/manydragonsgift");

		RoleObject saved = Saved();
		Assert.False(saved.GetNpcByNpcId(3000011).isLock);
		Assert.False(saved.GetNpcByNpcId(3000015).isLock);
		Assert.False(saved.CheckGiftShopOverCount("1030", 1));
	}

	[Fact]
	public void TheGiftTabsPetContractUnlocksPuffAsTheFormationPetWhenPaid()
	{
		Game.StartInMainCity();
		OpenGiftTab();
		Game.Do("tap " + Shop + "itemlist/uigrid/gift/4/btn");
		Game.Do("wait 1");
		Assert.Contains("gift1ui/content/CC/desc1 \"Unlock the pet Puff.\"", Game.Screen());
		Game.Do("tap UI Root/Camera/gift1ui/content/CC/btnok");
		Game.Do("wait 1");
		// The unpaid answer leaves the pet locked.
		Assert.True(Role().GetNpcByNpcId(3000011).isLock);

		Paid("Baby_1", "force/uinew/chargegift/gift1ui");
		Assert.DoesNotContain(Shop + "itemlist/uigrid/gift/4/xiangou", Game.Screen());

		NpcObject puff = Saved().GetNpcByNpcId(3000011);
		Assert.False(puff.isLock);
		Assert.Equal(4, puff.isFormation);
	}

	[Fact]
	public void TheSuperDragonPackUnlocksElsaWithItsDiamondsAndCoinsWhenPaid()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "RC/content/item_dragon");
		Game.Do("wait 1");
		Assert.Contains("dragonnewgift/content/CC/content/bg/bbg/texture1", Game.Screen());
		Game.Do("tap UI Root/Camera/dragonnewgift/content/CC/content/btn/btn");
		Game.Do("wait 1");
		Assert.Equal(0, Role().GetDiamond());

		Paid("SuperDragon", "force/uinew/chargegift/dragonnewgift");

		RoleObject saved = Saved();
		Assert.False(saved.GetNpcByNpcId(3000004).isLock);
		// The starting 0 diamonds + 200 from the pack; the coins follow the same sum: 2000 +
		// 100000.
		Assert.Equal(200, saved.GetDiamond());
		Assert.Equal(2000 + 100000, saved.GetGold());
		Assert.False(saved.CheckGiftShopOverCount("1051", 1));

		// Bought once (astrictsshop 1): the pack opens again with its buy button shut.
		Game.Do("tap " + City + "RC/content/item_dragon");
		Game.Do("wait 1");
		string screen = Game.Screen();
		// The dump adds " (tap)" after tappable nodes, so a path followed straight by a newline is
		// a shown but shut button. The next assert confirms it from the other side.
		Assert.Contains("UI Root/Camera/dragonnewgift/content/CC/content/btn/btn\n", screen);
		Assert.DoesNotContain("dragonnewgift/content/CC/content/btn/btn (tap)", screen);
	}

	[Fact]
	public void TheStarterPackGrantsItsFourRewardsWhenPaid()
	{
		Game.StartInMainCity();
		// Starting counts read first, so the grant is checked as +5 and +2.
		int potions = Role().GetItemNum(4001);
		int stones = Role().GetItemNum(4005);
		Game.Do("tap " + City + "RC/content/item_novice");
		Game.Do("wait 1");
		Game.Do("tap UI Root/Camera/commonchargegift/content/CC/content/btn4/btn4");
		Game.Do("wait 1");
		Assert.Equal(0, Role().GetDiamond());

		Paid("NewPlayer_Charge", "force/uinew/chargegift/commonchargegift");

		RoleObject saved = Saved();
		Assert.Equal(100, saved.GetDiamond());
		Assert.Equal(2000 + 50000, saved.GetGold());
		Assert.Equal(potions + 5, saved.GetItemNum(4001));
		Assert.Equal(stones + 2, saved.GetItemNum(4005));
		Assert.False(saved.CheckGiftShopOverCount("1015", 1));
	}

	[Fact]
	public void APackClosedOutsideAFightLosesNoFightAndOneFromTheReviveLosesItsFight()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "RC/content/item_novice");
		Game.Do("wait 2");
		Game.Do("tap UI Root/Camera/commonchargegift/content/CC/content/bg/btn/closebtn");
		Game.Do("wait 1");
		Assert.DoesNotContain("commonchargegift", Game.Screen());

		FightSceneTests.EnterMission1_1(false);
		FightSceneTests.CloseEnemyIntro();
		// Wins mission 1-1 at once; the settle screen and a 3-star first section follow.
		FightManager.GetInstance().FightWinEvent();
		Game.Do("wait 6");
		Assert.Contains("newsettlementui/content/CC/win/ui/btnnext (tap)", Game.Screen());
		Assert.Equal(3, Role().GetUserMission(0, 1).sections[0].star);

		// At version 0 the hero's death offers the Starter Pack in place of the revive: its close
		// gives the fight up.
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/ui/btnnext");
		Game.Do("wait 8");
		Game.Do("tap UI Root/Camera/dungeonui2/content/CC/content/normal/1/levels/1");
		Game.Do("wait 6");
		FightSceneTests.CloseEnemyIntro();
		// Switched only around the death, so the first part of the test and the win above run at
		// version 1. The finally block restores it and runs FightSceneTests' own teardown to leave
		// the fight.
		GameConfig.SetGreenVersion(0);
		try
		{
			FightManager.GetInstance().CheckHeroDeadEvent();
			Game.Do("wait 2");
			Game.Do("tap UI Root/Camera/commonchargegift/content/CC/content/bg/btn/closebtn");
			Game.Do("wait 3");
			Assert.Contains("newsettlementui/content/CC/lose/ui/btnreturn (tap)", Game.Screen());
		}
		finally
		{
			GameConfig.SetGreenVersion(1);
			new FightSceneTests().Dispose();
		}
	}

	[Fact]
	public void VipBoughtMakesThePlayerVip1WithStarFox()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "LT/content/item_activatevip");
		Game.Do("wait 1");
		Game.Do("tap UI Root/Camera/vipchargegift/content/CC/content/btn");
		Game.Do("wait 1");
		// The unpaid answer leaves the player at VIP 0.
		Assert.Equal(0, Role().GetVip());

		Paid("VIP_1", "force/uinew/chargegift/vipchargegift");

		RoleObject saved = Saved();
		Assert.Equal(1, saved.GetVip());
		Assert.False(saved.GetNpcByNpcId(3100001).isLock);
		Assert.False(saved.CheckGiftShopOverCount("1012", 1));
	}

	[Fact]
	public void ChariotSkillChargesBoughtStopAtThree()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "RC/content/item_jineng");
		Game.Do("wait 1");
		// The ok button alone, answered unpaid, grants no charge.
		Game.Do("tap UI Root/Camera/carskillui/content/CC/btnok");
		Game.Do("wait 1");
		Assert.Equal(0, Role().GetCarSkill());

		// Four paid answers, but the saved count stops at 3, so the fourth is not added.
		for (int i = 0; i < 4; i++)
		{
			Paid("Strong_Skill", "force/uinew/maincity/uimaincity");
		}

		Assert.Equal(3, Saved().GetCarSkill());
	}
}
