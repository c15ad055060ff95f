using Xunit;

public class ScreenTests
{
	[Fact]
	public void EquipmentDetailShowsTheItemItWasGivenAndClosesOnTheMask()
	{
		Game.StartInMainCity();

		// As UIRewardBox opens it for a gear reward (item_conf type 2).
		EquitmentDetailController.getInstance().SetType(DetailType.Type_4);
		EquitmentDetailController.getInstance().SetData(5002);
		EquitmentDetailController.getInstance().InitUi();
		Game.Do("wait 1");

		string screen = Game.Screen();
		Assert.Contains("equipmentdetailui/content/CC/name \"Moon Ribbon\"", screen);
		Assert.Contains("equipmentdetailui/content/CC/info \"Bella's weapon.\"", screen);

		Game.Do("tap UI Root/Camera/equipmentdetailui/mask");
		Game.Do("wait 1");
		Assert.DoesNotContain("equipmentdetailui", Game.Screen());
	}
}
