/*
 * Each test starts a new player in the main city, drives the game with Game.Do tap and wait
 * commands on UI object paths, then checks the text of Game.Screen and the main role's values.
 * Most tests end by calling Reload, which logs in again, so the values they check have to come
 * from saved data and not only from the live objects. The path constants nest one inside another,
 * so the hero, weapon, hero-list and pet panels all sit under the herodetail screen.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Heroes and pets, driven from the main city as a player taps them.
/// </summary>
public class HeroAndPetTests
{
	const string City = "UI Root/Camera/uimaincity/content/";
	const string Detail = "UI Root/Camera/herodetail/content/";
	const string Prop = Detail + "RC/heoinfopanel/proppanel/";
	const string Equip = Detail + "RC/heoinfopanel/equippanel/";
	const string Heroes = Detail + "LC/content/rolelist/scrollview/heroparent/";
	const string Baby = Detail + "RC/babypanel/proppanel/";

	/// <summary>
	/// The role is looked up on each call and never cached, so a call made after Reload reads
	/// whichever main role the scene holds at that moment.
	/// </summary>
	static RoleObject Role()
	{
		return ServiceManager.ServiceScene.GetMainRole();
	}

	/// <summary>
	/// The same player logs in again on the saved data.
	/// </summary>
	static RoleObject Reload()
	{
		Game.Do("wait 1");
		// Start(false) stops at the login screen, so StartBtn has to be tapped, and the six-second
		// wait covers the load into the main city.
		Game.Start(false);
		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");
		return Role();
	}

	static void OpenPets()
	{
		Game.Do("tap " + City + "LC/content/item_baby");
		Game.Do("wait 0.5");
	}

	[Fact]
	public void HeroDetailShowsTheHeroAndSavesTheHeroSetInFormation()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "LC/content/item_role");

		string screen = Game.Screen();
		Assert.Contains(Prop + "name/label \"Aria\"", screen);
		Assert.Contains(Prop + "unlock/level/unfinal/num \"Lv.1\"", screen);
		Assert.Contains(Prop + "props/attack/num \"80\"", screen);
		Assert.Contains(Prop + "props/hp/num \"600\"", screen);
		Assert.Contains(Detail + "RC/heoinfopanel/skillpanel/skill01/icon/name \"Fan Slash\"", screen);
		Assert.Contains(Detail + "CC/content/btn_formation/tag", screen);

		// Cora, granted as a pack grants a hero, is chosen and set in formation.
		NpcObject cora = Role().GetNpcByNpcId(3000003);
		// Clearing isLock and storing the row through InsertNpcInfo stands in for a granted hero,
		// and the wait lets the hero list refresh before its slot 2 is tapped.
		cora.isLock = false;
		ServiceManager.InsertNpcInfo(cora);
		Game.Do("wait 0.5");
		Game.Do("tap " + Heroes + "2");
		Assert.Contains(Prop + "name/label \"Cora\"", Game.Screen());
		Game.Do("tap " + Detail + "CC/content/btn_formation/btn");
		Assert.Contains(Detail + "CC/content/btn_formation/tag", Game.Screen());

		// The formation hero is read back after a fresh login, which shows the choice was saved.
		Assert.Equal(3000003, Reload().GetFormationRole().npcId);
	}

	[Fact]
	public void HeroLevelUpSpendsTheTableCostAndTooFewCoinsOpenTheCoinShop()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "LC/content/item_role");
		Game.Do("tap " + Prop + "unlock/level/unfinal/btn");
		Game.Do("wait 1.2");

		Assert.Contains(Prop + "unlock/level/unfinal/num \"Lv.2\"", Game.Screen());
		// The new player has 2000 coins, so going from Lv.1 to Lv.2 cost 100 (2000 - 1900).
		Assert.Equal(1900, Role().GetGold());

		// Level 2 costs 200 coins (upgrade_conf); with 150 the coin shop opens and nothing changes.
		Role().AddGold(-1750);
		Game.Do("tap " + Prop + "unlock/level/unfinal/btn");
		Game.Do("wait 1.2");
		Assert.Contains("UI Root/Camera/goldshopui", Game.Screen());
		Assert.Equal(150, Role().GetGold());
		Assert.Equal(2, Role().GetMainHeroNpc().level);

		// After the fresh login, level 2 and the 150 coins are still there, so the failed tap
		// saved no change.
		RoleObject role = Reload();
		Assert.Equal(2, role.GetMainHeroNpc().level);
		Assert.Equal(150, role.GetGold());
	}

	[Fact]
	public void WeaponLevelUpSpendsTheTableCostAndIsSaved()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "LC/content/item_role");
		// The weapon upgrade shows a cost of 80, and after it the coins are 2000 - 80 = 1920 and
		// the next cost shown is 160.
		Assert.Contains(Equip + "unfinal/btn/cost/num \"80\"", Game.Screen());
		Game.Do("tap " + Equip + "unfinal/btn/bg");
		Game.Do("wait 1.2");

		string screen = Game.Screen();
		Assert.Contains(Equip + "unfinal/weapon/level \"Lv.2\"", screen);
		Assert.Contains(Equip + "unfinal/btn/cost/num \"160\"", screen);
		Assert.Equal(1920, Role().GetGold());

		// addlevel counts levels above the first, so 1 here matches the Lv.2 shown on screen.
		Assert.Equal(1, Reload().GetItem(5001).addlevel);
	}

	[Fact]
	public void MaxUpgradesFromTheDetailAreAnsweredUnpaidAndOnlyTheirPayIdGrants()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "LC/content/item_role");
		// btn2 opens the max-upgrade box. Tapping its button here, without any payment, must leave
		// the hero and the weapon unchanged.
		Game.Do("tap " + Prop + "unlock/level/unfinal/btn2");
		// Aria's hero_conf max-buff "1-5".
		Assert.Contains("UI Root/Camera/upgrade/content/CC/content/R/buff \"Max level bonus: HP +5%\"", Game.Screen());
		Game.Do("tap UI Root/Camera/upgrade/content/CC/content/btn");
		Game.Do("tap " + Equip + "unfinal/btn2");
		Game.Do("tap UI Root/Camera/upgrade/content/CC/content/btn");
		Game.Do("wait 0.5");

		Assert.Equal(1, Role().GetMainHeroNpc().level);
		Assert.Equal(0, Role().GetItem(5001).addlevel);
		Assert.DoesNotContain("UI Root/Camera/upgrade", Game.Screen());

		// The pay callback, given the Equip_Max id and the herodetail path, is what grants the
		// upgrade, and the weapon is then saved with addlevel 29.
		CSharpRoot.Instance.PayCallBack(IAPPropID.GetId("Equip_Max"), "force/uinew/herodetail/herodetail");
		Game.Do("wait 1.2");
		Assert.Contains(Equip + "final", Game.Screen());
		Assert.Equal(29, Reload().GetItem(5001).addlevel);
	}

	[Fact]
	public void PetMaxUpgradeSpendsTheCostTablePriceInDiamonds()
	{
		Game.StartInMainCity();
		OpenPets();
		Role().AddGold(8000);
		// The pet is first unlocked with 2000 + 8000 = 10000 coins, so its max upgrade can be
		// offered.
		Game.Do("tap " + Baby + "lock/btn");
		Game.Do("tap " + Baby + "unlock/level/unfinal/btn2");

		// Puff (one star) costs Baby_Max1: 60 diamonds; with none the diamond shop opens.
		Game.Do("tap UI Root/Camera/upgrade/content/CC/content/btn");
		Game.Do("wait 0.5");
		Assert.Contains("UI Root/Camera/diamondshopui", Game.Screen());
		Assert.Equal(1, Role().GetNpcByNpcId(3000011).level);

		// 70 diamonds less the 60-diamond price leaves the 10 that are asserted.
		Role().AddDiamond(70);
		Game.Do("tap " + Baby + "unlock/level/unfinal/btn2");
		Game.Do("tap UI Root/Camera/upgrade/content/CC/content/btn");
		Game.Do("wait 1.2");
		Assert.Equal(10, Role().GetDiamond());
		Assert.Equal(30, Role().GetNpcByNpcId(3000011).level);
		Assert.Contains(Baby + "unlock/level/final", Game.Screen());

		Assert.Equal(30, Reload().GetNpcByNpcId(3000011).level);
	}

	[Fact]
	public void StarUpIsAnsweredUnpaidAndOnlyItsPayIdEvolvesTheHero()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "LC/content/item_role");
		Game.Do("tap " + Prop + "unlock/evo/unfinal/btn");
		// The star-up button is tapped without a payment, so the upstar screen stays open and the
		// hero keeps npcId 3000001.
		Game.Do("tap UI Root/Camera/upstar/content/CC/content/btn");
		Game.Do("wait 0.5");

		Assert.Contains("UI Root/Camera/upstar/content/CC/content/btn (tap)", Game.Screen());
		Assert.Equal(3000001, Role().GetMainHeroNpc().npcId);

		// Only the Hero_MaxEvo pay callback evolves the main hero, and after it the saved npcId is
		// 3000005.
		CSharpRoot.Instance.PayCallBack(IAPPropID.GetId("Hero_MaxEvo"), "force/uinew/herodetail/herodetail");
		Game.Do("wait 1.2");
		Assert.DoesNotContain("UI Root/Camera/upstar", Game.Screen());
		Assert.Contains(Prop + "unlock/evo/final", Game.Screen());

		Assert.Equal(3000005, Reload().GetMainHeroNpc().npcId);
	}

	[Fact]
	public void UnlockingAHeroSpendsItsDiamondsOrOpensTheDiamondShop()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "LC/content/item_role");
		Game.Do("tap " + Heroes + "3");
		// The new player has 100 diamonds, which is short of the 500 asked, so the confirm tap
		// opens the diamond shop.
		Assert.Contains(Prop + "lock/costdiamond/num \"500\"", Game.Screen());
		Game.Do("tap " + Prop + "lock/btn");
		Game.Do("tap UI Root/Camera/gift2ui/content/CC/btnok");
		Game.Do("wait 0.5");

		Assert.Contains("UI Root/Camera/diamondshopui", Game.Screen());
		Assert.True(Role().GetNpcByNpcId(3000020).isLock);

		// 100 + 600 - 500 leaves the 200 diamonds that are asserted.
		Role().AddDiamond(600);
		Game.Do("tap UI Root/Camera/gift2ui/content/CC/btnok");
		Assert.Equal(100 + 100, Role().GetDiamond());
		Assert.False(Role().GetNpcByNpcId(3000020).isLock);
		Assert.Contains(Prop + "unlock/level/unfinal/num \"Lv.1\"", Game.Screen());
		// Levelled up at once, before the unlocked hero's new row has its turn in the write queue.
		Game.Do("tap " + Prop + "unlock/level/unfinal/btn");
		Game.Do("wait 0.5");

		// After the fresh login the hero is both unlocked and at level 2, so the unlock row and
		// the level-up were both saved.
		NpcObject hero = Reload().GetNpcByNpcId(3000020);
		Assert.False(hero.isLock);
		Assert.Equal(2, hero.level);
	}

	[Fact]
	public void PetUnlockByCoinsPutsItInFormationAndTooFewCoinsOpenTheCoinShop()
	{
		Game.StartInMainCity();
		OpenPets();
		Assert.Contains(Baby + "lock/btn (tap)", Game.Screen());
		Assert.Contains(Baby + "lock/btn/cost2/num \"1万\"", Game.Screen());

		// Puff costs 10000 coins, shown as "1万" (hero_conf babypos cost type 3); the new player has 2000.
		Game.Do("tap " + Baby + "lock/btn");
		// With only 2000 of the 10000 coins, the coin shop opens and no pet is put in formation.
		Game.Do("wait 0.5");
		Assert.Contains("UI Root/Camera/goldshopui", Game.Screen());
		Assert.Equal(2000, Role().GetGold());
		Assert.Null(Role().GetFormationBabyNpc());

		Role().AddGold(8000);
		Game.Do("tap " + Baby + "lock/btn");
		// 2000 + 8000 - 10000 leaves 0 coins.
		Assert.Equal(0, Role().GetGold());
		Assert.Contains(Baby + "unlock/level/num", Game.Screen());

		NpcObject pet = Reload().GetFormationBabyNpc();
		Assert.Equal(3000011, pet.npcId);
		Assert.False(pet.isLock);
	}

	[Fact]
	public void PetComposeNeedsItsShards()
	{
		Game.StartInMainCity();
		OpenPets();
		Assert.Contains(Baby + "lock/piece/num \"Pieces 0/10\"", Game.Screen());

		// With 0 of the 10 shards, the compose button leaves the pet locked.
		Game.Do("tap " + Baby + "lock/btn2");
		Assert.True(Role().GetNpcByNpcId(3000011).isLock);

		ServiceManager.AddItem(4401, 10);
		Game.Do("tap " + Baby + "lock/btn2");
		Assert.False(Role().GetNpcByNpcId(3000011).isLock);
		// Composing puts the pet in formation, and the second login after it shows that the shards
		// were taken.
		Assert.Equal(3000011, Reload().GetFormationBabyNpc().npcId);
		// The ten shards are spent.
		Assert.Equal(0, Reload().GetItemNum(4401));
	}

	[Fact]
	public void PetLevelUpSpendsPetExpByQualityAndTooLittleOffersTheExpPack()
	{
		Game.StartInMainCity();
		OpenPets();
		Role().AddGold(8000);
		Game.Do("tap " + Baby + "lock/btn");

		// No pet exp: the exp pack (charge 1011) is offered and the level stays.
		Game.Do("tap " + Baby + "unlock/level/unfinal/btn");
		Game.Do("wait 0.5");
		Assert.Contains("UI Root/Camera/commonchargegift", Game.Screen());
		Assert.Equal(1, Role().GetNpcByNpcId(3000011).level);

		// Level 1 costs 50 exp × (0.4 + 0.1 × quality 1) = 25.
		Role().AddBabyExp(100);
		Game.Do("tap " + Baby + "unlock/level/unfinal/btn");
		Game.Do("wait 1.2");
		// With the 25 exp cost from the line above, 100 - 25 leaves 75.
		Assert.Equal(75, Role().GetBabyExp());
		Assert.Equal(2, Role().GetNpcByNpcId(3000011).level);

		Assert.Equal(2, Reload().GetNpcByNpcId(3000011).level);
	}

	[Fact]
	public void ARewardIconOpensTheItemDetailWithItsNameAndText()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "LC/content/item_signin");
		// Slot 2 of the sign-in reward list is the Healing Potion, and the detail screen takes its
		// name and text from that item.
		Game.Do("tap UI Root/Camera/signinui/content/CC/content/ItemList/list/2/common/icon");
		Game.Do("wait 0.5");

		string screen = Game.Screen();
		Assert.Contains("UI Root/Camera/itemdetailui/content/CC/name \"Healing Potion\"", screen);
		Assert.Contains("UI Root/Camera/itemdetailui/content/CC/info \"Restores hp during a mission.\"", screen);

		// Tapping the mask behind the detail screen closes it, and the check below needs it gone.
		Game.Do("tap UI Root/Camera/itemdetailui/mask");
		Game.Do("wait 0.5");
		Assert.DoesNotContain("itemdetailui", Game.Screen());
	}
}
