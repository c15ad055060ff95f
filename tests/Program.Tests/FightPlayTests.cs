using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The fight of mission 1-1 as a player fights it: the attack button's hits, the enemies' hits,
/// deaths, the waves, the HP potion and the end of the fight, all run on the clips' animation events
/// (Resources/force/clips). FightSceneTests holds the HUD, pause, revive and settlement.
/// </summary>
public class FightPlayTests : IDisposable
{
	const string Attack = "tap UI Root/Camera/fightui/content/RB/content/skillitem/skill0/Btn/Btn0";
	const string Skill = "tap UI Root/Camera/fightui/content/RB/content/skillitem/skill2/Btn/Btn2";
	const string Stick = "UI Root/InputManager";
	const string Potion = "tap UI Root/Camera/fightui/content/RB/content/skillitem/item0/Btn/Btn3";

	public void Dispose()
	{
		new FightSceneTests().Dispose();
	}

	static RoleObject EnterMission1_1()
	{
		RoleObject role = FightSceneTests.EnterMission1_1();
		Game.Do("tap UI Root/Camera/enemyinfo/content/CC/content/prop/btn2");
		Game.Do("wait 1");
		return role;
	}

	/// <summary>
	/// Taps the attack button every 0.1 s until done holds (or 40 s of fight have passed).
	/// </summary>
	static void AttackUntil(Func<bool> done)
	{
		for (int i = 0; i < 400 && !done(); i++)
		{
			Game.Do(Attack);
			Game.Do("wait 0.1");
		}
	}

	/// <summary>
	/// The stick walks the hero its way until a tap lets it go; he ends the first wave where he
	/// walked to, and the second wave still comes to fight him there.
	/// </summary>
	[Fact]
	public void TappingAttackHitsTheFirstWaveUntilItDiesAndTheSecondComesWhereverTheHeroWalked()
	{
		EnterMission1_1();
		List<IFightModel> wave1 = new List<IFightModel>(FightManager.GetInstance().GetEnemyModels());
		Assert.Equal(2, wave1.Count);

		Game.Do(Attack);
		Game.Do("wait 0.5");
		// The first hit's damage frame has passed: both imps (300 hp) took the hero's hit.
		Assert.All(wave1, e => Assert.InRange(e.currentHp, 1, 299));

		Transform hero = FightManager.GetInstance().GetMainHero().mModel.transform;
		Vector3 from = hero.position;
		Game.Do("drag " + Stick + " 100 0");
		Game.Do("wait 1");
		Assert.True(hero.position.x > from.x + 2);
		Assert.Equal(from.z, hero.position.z, 1);
		Game.Do("wait 2");
		Game.Do("tap " + Stick);
		from = hero.position;
		Game.Do("wait 0.5");
		Assert.Equal(from.x, hero.position.x, 1);

		AttackUntil(() => wave1.TrueForAll(e => e.currentHp == 0));
		Game.Do("wait 2");

		Assert.All(wave1, e => Assert.DoesNotContain(e, FightManager.GetInstance().GetEnemyModels()));
		string screen = Game.Screen();
		Assert.Contains("fightui/content/RB/content/LabelWave \"Wave 2/2\"", screen);
		// The camera has locked the second part: no go hint, and its enemies come at him.
		Assert.DoesNotContain("fightui/content/CC/hint", screen);
		Game.Do("wait 2");
		Transform enemy = FightManager.GetInstance().GetEnemyModels()[0].mModel.transform;
		float x = enemy.position.x;
		Game.Do("wait 2");
		Assert.True(enemy.position.x > x + 1);
		Assert.False(IHelp.GetFightOver());
	}

	[Fact]
	public void BeatingBothWavesWinsTheFightAndSavesTheMissionsStars()
	{
		RoleObject role = EnterMission1_1();

		AttackUntil(IHelp.GetFightOver);
		Game.Do("wait 6");

		Assert.Contains("newsettlementui/content/CC/win/ui/btnnext (tap)", Game.Screen());
		Assert.True(role.GetUserMission(0, 1).sections[0].star > 0);
		Assert.True(role.GetGold() > 2000);
	}

	/// <summary>
	/// A Sprout Imp's hit (attack 20, spread ±5%, no crit) on Aria (defence 0, 5% miss) takes
	/// (0 - 19 or 20) * 95 / 100 in whole numbers: 18 or 19 hp, two hits in a frame twice that.
	/// </summary>
	[Fact]
	public void AnEnemysHitTakesItsAttackLessTheHerosMissShare()
	{
		EnterMission1_1();
		IFightModel hero = FightManager.GetInstance().GetMainHero();
		int last = hero.currentHp;
		List<int> drops = new List<int>();

		for (int frame = 0; frame < 200; frame++)
		{
			Engine.Step();
			if (hero.currentHp != last)
			{
				drops.Add(last - hero.currentHp);
				last = hero.currentHp;
			}
		}

		Assert.NotEmpty(drops);
		Assert.All(drops, d => Assert.Contains(d, new[] { 18, 19, 36, 37, 38 }));
	}

	/// <summary>
	/// Fan Slash (skill 1001, Aria's first): 0.3 s in, each enemy up to 3 ahead takes the hero's
	/// attack less its miss share (the imps have none), whatever its defence; then 3 s of cooldown.
	/// </summary>
	[Fact]
	public void FanSlashHitsTheEnemiesAheadForTheHerosAttack()
	{
		EnterMission1_1();
		IFightModel hero = FightManager.GetInstance().GetMainHero();
		List<IFightModel> wave1 = FightManager.GetInstance().GetEnemyModels();
		int[] before = wave1.ConvertAll(e => e.currentHp).ToArray();

		Game.Do(Skill);
		Game.Do("wait 0.5");

		Assert.Equal(before[0] - hero.attack, wave1[0].currentHp);
		Assert.Equal(before[1] - hero.attack, wave1[1].currentHp);
		Assert.Contains("skill2/Btn/LabelCD \"2.", Game.Screen());
		Game.Do(Skill);
		Game.Do("wait 0.5");
		Assert.Equal(before[0] - hero.attack, wave1[0].currentHp);
	}

	[Fact]
	public void TheHpPotionSpendsItem4001AndHealsAndWaitsOutItsCooldown()
	{
		RoleObject role = EnterMission1_1();
		IFightModel hero = FightManager.GetInstance().GetMainHero();
		Game.Do("wait 2");
		Assert.True(hero.currentHp < 600);
		Assert.Equal(2, role.GetItemNum(4001));

		Game.Do(Potion);
		Game.Do("wait 0.02");
		// 20% of 600 and 1000 more, held to the maximum.
		Assert.True(hero.currentHp > 560);
		Assert.Equal(1, role.GetItemNum(4001));
		Assert.Contains("skillitem/item0/Btn/Label \"1\"", Game.Screen());

		Game.Do(Potion);
		Assert.Equal(1, role.GetItemNum(4001));
	}

	[Fact]
	public void AnIdleHeroFallsToTheEnemiesAndTheReviveOfferComes()
	{
		EnterMission1_1();
		IFightModel hero = FightManager.GetInstance().GetMainHero();

		for (int i = 0; i < 60 && hero.currentHp > 0; i++)
		{
			Game.Do("wait 1");
		}
		Game.Do("wait 3");

		Assert.Equal(0, hero.currentHp);
		Assert.Contains("reliveui/content/CC/btnok (tap)", Game.Screen());
	}
}
