/*
 * Checks two startup rules: a failed remote config fetch leaves the config defaults and still
 * shows the login button, and the used expedition and elite counts survive a same-day relogin but
 * reset to 0 once the saved last login date is older.
 */
using Xunit;

public class DataTests
{
	[Fact]
	public void AFailedConfigFetchKeepsTheDefaultsAndStillOpensLogin()
	{
		// The remote Config.xml can't be reached here: the fetch ends in CSharpRoot.WebGetFail.
		Game.Start(true);

		Assert.Contains("UI Root/Camera/loginui/StartBtn (tap)", Game.Screen());
		Assert.False(GameConfig.GetWebGet());
		Assert.Equal(1, GameConfig.GetGreenVersion());
	}

	[Fact]
	public void TheDailyCountsComeBackOnANewDayOnly()
	{
		Game.StartInMainCity();
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		role.UseLabCount();
		role.UseEliteCount();
		Game.Do("wait 2");

		Game.Start(false);
		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");
		role = ServiceManager.ServiceScene.GetMainRole();
		Assert.Equal(1, role.GetLabCount());
		Assert.Equal(1, role.GetEliteCount());

		// An old saved date makes the next login count as a new day, which returns both counts to
		// 0.
		role.SetLastLogin("2000-1-1");
		ServiceManager.UpdateUserLastLogin();
		Game.Do("wait 2");

		Game.Start(false);
		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");
		role = ServiceManager.ServiceScene.GetMainRole();
		Assert.Equal(0, role.GetLabCount());
		Assert.Equal(0, role.GetEliteCount());
	}
}
