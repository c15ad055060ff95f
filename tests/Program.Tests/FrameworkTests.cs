/*
 * Drives the game through Game's host commands and checks, from Game.Screen's lines or the objects
 * behind them, the framework under the screens: taps reaching handlers, a hint moved by game time,
 * pay and gift-code answers, the back key, controllers opening and closing screens, lifecycle
 * calls to registered scripts, and events fired when queued resources finish loading. Each test
 * boots its own game first, so only state the process keeps across games, such as DXIGame.Exited
 * or dispatcher listeners, has to be reset or removed by the test itself.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	/// <summary>
	/// Path prefixes joined with child names, both to form tap targets and to match the lines
	/// Game.Screen prints.
	/// </summary>
	const string City = "UI Root/Camera/uimaincity/content/";
	const string Settings = "UI Root/Camera/adjustmentsui/content/CC/content/";
	const string Exchange = "UI Root/Camera/exchangeui/content/CC/content/";

	[Fact]
	public void SettingsSoundSwitchClickReachesItsHandler()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "RT/content/item_setting/setup");
		Game.Do("tap " + Settings + "yinxiao/swich/on");

		string screen = Game.Screen();
		Assert.Contains(Settings + "yinxiao/swich/off (tap)", screen);
		Assert.DoesNotContain(Settings + "yinxiao/swich/on", screen);
		// Switching off stores 0; the -1 default would show the key was never written.
		Assert.Equal(0, PlayerPrefs.GetInt("game_sound", -1));
	}

	[Fact]
	public void HintRisesOverGameTimeThenGoes()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "LT/content/item_duihuan");
		Game.Do("tap " + Exchange + "btnok");
		Transform hint = GameObject.Find("UI Root").GetComponentInChildren<MsgHint>().transform;
		Assert.Contains("\"Please enter a gift code.\"", Game.Screen());
		// Just after the tap the hint still sits near its start, below 10.
		Assert.True(hint.localPosition.y < 10f);

		// After 1.3 s of game time it has risen to 180 and is still shown; 0.8 s later, 2.1 s in
		// all, it is gone.
		Game.Do("wait 1.3");
		Assert.Equal(180f, hint.localPosition.y, 2);
		Assert.Contains("\"Please enter a gift code.\"", Game.Screen());

		Game.Do("wait 0.8");
		Assert.DoesNotContain("\"Please enter a gift code.\"", Game.Screen());
	}

	[Fact]
	public void MaxUpgradePayIsAnsweredUnpaidAndGrantsNothing()
	{
		Game.StartInMainCity();
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		List<string> answers = new List<string>();
		// Each answer is recorded as "id uipath", so the list shows both the id it was answered
		// with and the screen that asked.
		ObjectDelegate listener = args => answers.Add(((PayCallBackEventArgs)args).id + " " + ((PayCallBackEventArgs)args).uipath);
		IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", listener);

		Game.Do("tap " + City + "CB/content/item_maxup");
		Game.Do("tap UI Root/Camera/upgrade/content/CC/content/btn");
		Game.Do("wait 0.5");
		// Removed once the answer is in, so the PayCallBack calls made directly below are not
		// recorded.
		IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", listener);

		Assert.Equal(new[] { "-1 force/uinew/maincity/uimaincity" }, answers);
		Assert.Equal(1, role.GetMainHeroNpc().level);
		Assert.Equal(2000, role.GetGold());
		Assert.Equal(0, role.GetDiamond());
		string screen = Game.Screen();
		Assert.DoesNotContain("UI Root/Camera/upgrade", screen);
		Assert.Contains(City + "CB/content/item_maxup (tap)", screen);

		// The purchase's id grants only on the screen that asked for it.
		CSharpRoot.Instance.PayCallBack(IAPPropID.GetId("Hero_Max"), "force/uinew/growupui/upgrade");
		Assert.Equal(1, role.GetMainHeroNpc().level);
		CSharpRoot.Instance.PayCallBack(IAPPropID.GetId("Hero_Max"), "force/uinew/maincity/uimaincity");
		Assert.True(role.GetMainHeroNpc().level > 1);
	}

	[Fact]
	public void GiftCodeIsAnsweredAsWrongAndGrantsNothing()
	{
		Game.StartInMainCity();
		RoleObject role = ServiceManager.ServiceScene.GetMainRole();
		Game.Do("tap " + City + "LT/content/item_duihuan");
		Game.Do("type " + Exchange + "Name GIFT2026");
		Game.Do("tap " + Exchange + "btnok");
		Game.Do("wait 0.1");

		Assert.Contains("\"That gift code is not valid.\"", Game.Screen());
		Assert.Equal(2000, role.GetGold());
		Assert.Equal(0, role.GetDiamond());

		// A code the service accepts grants its charge_conf row (1056: 100 diamonds, 20000 coins).
		CSharpRoot.Instance.ExchangeCallBack("10006");
		Assert.Equal(22000, role.GetGold());
		Assert.Equal(100, role.GetDiamond());
	}

	[Fact]
	public void BackKeyEndsTheRun()
	{
		Game.Start(true);
		// A game quit earlier in this process has set the flag.
		DXIGame.Exited = false;
		// Host.Command returns true while the game runs on.
		Assert.True(Host.Command("wait 0.1", TextWriter.Null));

		// After the escape key it returns false: the run has ended.
		Assert.False(Host.Command("key escape", TextWriter.Null));
	}

	[Fact]
	public void ControllerOpensAndClosesItsScreen()
	{
		Game.StartInMainCity();
		Game.Do("tap " + City + "RT/content/item_setting/setup");
		Assert.Contains(Settings + "close (tap)", Game.Screen());

		Game.Do("tap " + Settings + "close");
		Assert.DoesNotContain("adjustmentsui", Game.Screen());
		Assert.False(AdjustmentsController.getInstance().GetUIInited);

		// Closing lets the controller open its screen again.
		Game.Do("tap " + City + "RT/content/item_setting/setup");
		Assert.Contains(Settings + "close (tap)", Game.Screen());
	}

	[Fact]
	public void RegisteredMonoGetsAwakeStartAndUpdate()
	{
		Game.Start(true);
		// Registered by hand rather than found in a scene, so only SceneScriptManager can give it
		// its calls.
		TestImonoBase mono = new TestImonoBase();
		SceneScriptManager.Reg(mono);
		Game.Do("wait 1");

		Assert.True(mono.Awaked);
		Assert.True(mono.Started);
		// time matches the 1 s waited to one decimal, showing Update ran across the whole wait.
		Assert.Equal(1f, mono.time, 1);
	}

	[Fact]
	public void SceneChangeDropsScriptsNotKeptOnLoad()
	{
		Game.Start(true);
		TestImonoBase dropped = new TestImonoBase();
		dropped.ClassName = "Dropped";
		TestImonoBase kept = new TestImonoBase();
		kept.ClassName = "Kept";
		kept.DontDestroyOnLoad = true;
		SceneScriptManager.Reg(dropped);
		SceneScriptManager.Reg(kept);

		Game.Do("tap UI Root/Camera/loginui/StartBtn");
		Game.Do("wait 6");

		Assert.Contains("uimaincity", Game.Screen());
		Assert.False(SceneScriptManager.HasIMonoBase("Dropped"));
		Assert.True(SceneScriptManager.HasIMonoBase("Kept"));
		// The kept script went on updating through the 6 s wait after the scene change while the
		// dropped one stopped there, so the kept one's time is larger.
		Assert.True(kept.time > dropped.time);
	}

	[Fact]
	public void ResTaskEventComesOnceItsListIsLoaded()
	{
		Game.Start(true);
		List<string> paths = new List<string>();
		for (int i = 1; i <= 7; i++)
		{
			paths.Add("force/uinew/dungeon/chapter/chapter" + i);
		}
		paths.Add("force/uinew/dungeon/schapter/chapter1");
		paths.Add("force/uinew/maincity/uimaincity");
		paths.Add("force/ui/msgboxui/hintui");
		paths.Add("force/sound/mainbg");
		List<bool> heard = new List<bool>();
		IClientEventManager.ClientDispatcher.AddEventListener("Event_TestsLoadComplete", args => heard.Add(IResManager.Instance.HasRes("force/sound/mainbg")));

		IResManager.Instance.AddResTask(paths, "Event_TestsLoadComplete");
		// One engine step is too short for the whole list to load, so no event has come yet.
		Engine.Step();
		Assert.Empty(heard);

		// After 0.1 s the event has come exactly once, and the list's last path was already loaded
		// when it fired.
		Game.Do("wait 0.1");
		Assert.Equal(new[] { true }, heard);
	}
}
