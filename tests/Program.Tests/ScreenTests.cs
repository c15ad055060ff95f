/*
 * Wins missions 1-1 and 1-2, goes on to the chapter map, opens the first chest's reward list and
 * taps its third slot. It then checks the equipment detail's name and text, and that a tap on its
 * mask closes it.
 */
using Xunit;

public class ScreenTests
{
	[Fact]
	public void EquipmentDetailShowsTheItemItWasGivenAndClosesOnTheMask()
	{
		// Chapter 1's first chest holds a gear reward (item_conf type 2) in its third slot.
		FightSceneTests.WinMissions1_1And1_2();
		Game.Do("tap UI Root/Camera/newsettlementui/content/CC/win/ui/btnnext");
		Game.Do("wait 8");
		Game.Do("tap UI Root/Camera/dungeonui2/content/LB/rewardpanel/reward/pic");
		Game.Do("tap UI Root/Camera/starrewardui/content/CC/content/giftitems/3");
		Game.Do("wait 1");

		string screen = Game.Screen();
		Assert.Contains("equipmentdetailui/content/CC/name \"Moon Ribbon\"", screen);
		Assert.Contains("equipmentdetailui/content/CC/info \"Bella's weapon.\"", screen);

		Game.Do("tap UI Root/Camera/equipmentdetailui/mask");
		Game.Do("wait 1");
		Assert.DoesNotContain("equipmentdetailui", Game.Screen());
	}
}
