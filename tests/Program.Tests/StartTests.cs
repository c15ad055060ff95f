/*
 * Drives the game with tap and wait commands, then checks screen-dump lines to confirm that login
 * reaches the main city and that added gold remains after a restart.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void NewPlayerLogsInToTheMainCity()
	{
		Game.Start(true);
		Assert.Contains("UI Root/Camera/loginui/StartBtn (tap)", Game.Screen());

		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");

		string screen = Game.Screen();
		Assert.Contains("uimaincity/content/CT/content/item_gold/num \"2,000\"", screen);
		Assert.Contains("uimaincity/content/CT/content/item_hero/name \"舞法天女\"", screen);
	}

	[Fact]
	public void ReturningPlayerFindsTheSavedRow()
	{
		Game.StartInMainCity();
		ServiceManager.ServiceScene.GetMainRole().AddGold(500);
		Game.Do("wait 1");

		Game.Start(false);
		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");

		// The expected 2,500 only holds if the 500 gold added before Start(false) is still there
		// after logging in again.
		Assert.Contains("item_gold/num \"2,500\"", Game.Screen());
	}
}
