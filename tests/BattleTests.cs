using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class BattleTests
{
	/// <summary>
	/// The camera is orthographic on a 1280 by 720 screen, so one world unit from the camera centre
	/// covers 360/orthographicSize pixels on each axis. For example, with size 5 that is 72 pixels.
	/// </summary>
	static Vector3 Screen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }
	static void TapAt(Vector3 world) { Vector3 p = Screen(world); Engine.Tap(p.x, p.y); }
	/// <summary>
	/// Tower 1, for example, taps the button path TowerBuilder(Clone)/Build1.
	/// </summary>
	static void Build(string flag, int tower) { Open(flag); Tap("TowerBuilder(Clone)/Build" + tower); }

	[Fact]
	public void Setup_WorldHeroLivesGoldVolumeTutorial()
	{
		// The level index is one below the number in the level's name, so index 1 gives
		// level-2(Clone). A stored isSound of 1 is expected to mute the listener.
		Play(1, ("isSound", 1));
		Engine.Frame();
		Assert.True(Active("level-2(Clone)") && Active("Hero(Clone)"));
		Assert.Equal("20", Text("World/Lives"));
		Assert.Equal("230", Text("World/Gold"));
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Active("Unlock"));
		Assert.False(Active("World/Tutorial2"));
		// Tutorial2 stays hidden at first and appears within 4 simulated seconds.
		Engine.Run(4);
		Assert.True(Active("World/Tutorial2"));
	}

	[Fact]
	public void Hero_NoneOnLevel1_ChosenWhereNoCase()
	{
		Play(0);
		Assert.Null(Object.FindObjectOfType<HeroController>());
		Play(2, ("SelectedHero", 3), ("Hero3", 1));
		Assert.True(Active("Hero4(Clone)"));
	}

	[Fact]
	public void Waves_OneEnemyASecondNextWaveWhenAllGone()
	{
		Play(0);
		// the second wave's enemies, of the same prefab, are faster
		Object.FindObjectOfType<Spawn>().waves[1].interval[0].speed = 2;
		// 0.5 s is 15 frames, enough for the first enemy to spawn; one more second brings the
		// second enemy.
		Engine.Run(0.5f);
		Assert.Equal("1/2", Text("World/Waves"));
		Assert.Single(Enemy.enemies);
		Engine.Run(1);
		Assert.Equal(2, Enemy.enemies.Count);
		Assert.Equal(1, Enemy.enemies[1].speed);
		// The loop runs at most 30*40 frames, which is 40 seconds at normal speed. It stops on the
		// first frame that the wave counter changes.
		for (int i = 0; i < 30 * 40 && Text("World/Waves") == "1/2"; i++) Engine.Frame();
		Assert.Equal("2/2", Text("World/Waves"));
		// after the wave delay
		Engine.Run(4.9f);
		Assert.Empty(Enemy.enemies);
		// No enemy appears in 4.9 s, but one does by 5.1 s, which pins the wave delay near 5
		// seconds.
		Engine.Run(0.2f);
		Assert.Single(Enemy.enemies);
		Assert.Equal(2, Enemy.enemies[0].speed);
	}

	[Fact]
	public void EnemyAtExit_CostsALife()
	{
		Play(0);
		Engine.Run(12.5f);
		Assert.Equal(19, WorldController.lives);
		// the last enemy takes the last life: the game slows to a stop, lost, next level still locked
		for (int i = 0; i < 30 * 60 && !(Text("World/Waves") == "2/2" && Enemy.enemies.Count == 1 && Enemy.enemies[0].transform.position.x > 5.5f); i++) Engine.Frame();
		// Lives are forced down to 1 so that the enemy near the exit takes the last one.
		WorldController.lives = 1;
		Engine.Run(1);
		// A second later the world is still shown but time is slowing. After three more seconds
		// the Lose screen is up.
		Assert.True(Active("World") && Time.timeScale < 1);
		Engine.Run(3);
		Assert.True(Active("Victory/Lose"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level1"));
	}

	[Fact]
	public void Build_FlagOpensBuilderButtonBuildsTower()
	{
		Play(0);
		Tap("Flag3");
		Transform builder = Find("TowerBuilder(Clone)").transform;
		Assert.Equal(Find("Flag3").transform.position, builder.position);
		Assert.Equal(new Vector3(0, -1.2f, -1), builder.GetChild(3).localPosition);
		Assert.Equal(Vector3.zero, builder.GetChild(2).localScale);
		Engine.Run(0.3f);
		Assert.Equal(Vector3.one, builder.localScale);
		Tap("Flag1");
		Engine.Run(0.3f);
		// After the builder moves to Flag1, its fourth child lies 2.16 from the centre at 30
		// degrees: x = 2.16·sin 30° = 1.08 and y = 2.16·cos 30° ≈ 1.87.
		Assert.Equal(new Vector3(2.16f * Mathf.Sin(30 * Mathf.Deg2Rad), 2.16f * Mathf.Cos(30 * Mathf.Deg2Rad), -1), builder.GetChild(3).localPosition);
		Tap("TowerBuilder(Clone)/Build4");
		// Tapping Build4 here is expected to build nothing.
		Assert.False(Active("Tower4(Clone)"));
		Build("Flag1", 1);
		// 230 - 130 = 100 is the price of tower 1.
		Assert.Equal(130, WorldController.gold);
		Assert.False(Active("Flag1"));
		Assert.Equal(new Vector3(-5.5f, 1.5f, 0), Find("Tower1(Clone)").transform.position);
		Assert.Equal(Vector3.zero, builder.localScale);
	}

	[Fact]
	public void TooLittleGold_ShowsCoinsError()
	{
		Play(0);
		WorldController.gold = 10;
		Build("Flag1", 1);
		Assert.True(Active("World/CoinsError"));
		Assert.False(Active("Tower1(Clone)"));
	}

	[Fact]
	public void Tower1_HitsAndKilledEnemyPaysGold()
	{
		Play(0);
		Build("Flag1", 1);
		Build("Flag2", 1);
		Engine.Run(0.5f);
		Assert.Equal(40, Enemy.enemies[0].health);
		Engine.Run(2.5f);
		// Two towers cost 200 of the 230, leaving 30. Reaching 70 means the killed enemy paid 40,
		// if nothing else changed the gold.
		Assert.Equal(70, WorldController.gold);
	}

	[Fact]
	public void Tower2GlueAndTower3Beam()
	{
		Play(10);
		Build("Flag1", 2);
		Engine.Run(0.5f);
		Assert.Equal(80, Enemy.enemies[0].health);
		GameObject glue = Find("Glue(Clone)");
		Engine.Run(2);
		Assert.True(glue == null);
		Build("Flag2", 3);
		Engine.Run(0.6f);
		// The same enemy has lost 20 more and then 50 more after the beam tower works for 0.6 s.
		Assert.Equal(80 - 20 - 50, Enemy.enemies[0].health);
	}

	[Fact]
	public void Tower4_HitsGroundEnemiesWithin1()
	{
		Play(10);
		Build("Flag4", 4);
		Engine.Run(2.8f);
		// The second enemy is moved half a unit behind the first, so both lie within 1 unit of the
		// blast while the third stays out of range.
		Enemy.enemies[1].transform.position = Enemy.enemies[0].transform.position - Vector3.right * 0.5f;
		Engine.Run(1);
		Assert.Equal(60, Enemy.enemies[0].health);
		Assert.Equal(60, Enemy.enemies[1].health);
		Assert.Equal(100, Enemy.enemies[2].health);
	}

	[Fact]
	public void UpgradeAndSell()
	{
		Play(0, ("Tower0", 1));
		Build("Flag1", 1);
		Open("Tower1(Clone)");
		Assert.Equal("Upgrade 70", Find("TowerInfo(Clone)/Upgrade").GetComponent<TextMesh>().text);
		Tap("TowerInfo(Clone)/Upgrade");
		Attack tower = Find("Tower1(Clone)").GetComponent<Attack>();
		Assert.Equal(1, tower.level);
		Assert.True(tower.levels[1].activeSelf && !tower.levels[0].activeSelf);
		// 230 - 100 - 70 = 60 after building and upgrading.
		Assert.Equal(60, WorldController.gold);
		Open("Tower1(Clone)");
		Assert.Equal("Sell 70", Find("TowerInfo(Clone)/Sell").GetComponent<TextMesh>().text);
		// With no further level allowed, the upgrade button shows the lock sprite, and tapping it
		// leaves the level at 1.
		Assert.Equal("lock", Find("TowerInfo(Clone)/Upgrade").GetComponent<SpriteRenderer>().sprite.name);
		Tap("TowerInfo(Clone)/Upgrade");
		Assert.Equal(1, tower.level);
		Tap("TowerInfo(Clone)/Sell");
		// Selling returns 70, so 60 + 70 = 130.
		Assert.Equal(130, WorldController.gold);
		Assert.True(Active("Flag1"));
		Assert.False(Active("Tower1(Clone)"));
	}

	[Fact]
	public void UpgradeWithTooLittleGold_ShowsCoinsError()
	{
		Play(0, ("Tower0", 1));
		Build("Flag1", 1);
		WorldController.gold = 10;
		Open("Tower1(Clone)");
		Tap("TowerInfo(Clone)/Upgrade");
		Assert.True(Active("World/CoinsError"));
		Assert.Equal(0, Find("Tower1(Clone)").GetComponent<Attack>().level);
	}

	[Fact]
	public void Hero_ShootsIsShotWalksAndIdles()
	{
		Play(1);
		HeroController hero = HeroController.instance;
		Engine.Run(6.5f);
		Assert.True(Enemy.enemies[0].health < 100);
		Assert.True(hero.health < hero.maxHealth);
		TapAt(new Vector3(3, -2, 0));
		Assert.True(ClickToMove.isHeroMove);
		Assert.Equal("Walk", hero.shootAnimator.state);
		Engine.Run(3);
		// Within 3 s the hero reaches the tapped point exactly and stops moving.
		Assert.Equal(new Vector3(3, -2, 0), hero.transform.position);
		Assert.False(ClickToMove.isHeroMove);
		Build("Flag1", 1);
		// A tap that opens the tower builder must not also send the hero walking.
		Assert.False(ClickToMove.isHeroMove);
		// a level that ends while the hero walks
		TapAt(new Vector3(-3, -2, 0));
		Tap("Pause");
		Tap("PauseMenu/Replay");
		// After the replay the hero is expected to shoot again in the new battle.
		Engine.Run(6.5f);
		Assert.True(Enemy.enemies[0].health < 100);
	}

	[Fact]
	public void HeroDies_RevivesWithFullHealth()
	{
		Play(1);
		HeroController hero = HeroController.instance;
		// 1000 damage exceeds the hero's health. While dead, the hero is scaled to zero.
		hero.Hit(1000);
		Assert.True(hero.isDead);
		Assert.Equal(Vector3.zero, hero.transform.localScale);
		// Waiting the revive delay plus 0.1 s brings the hero back.
		Engine.Run(hero.revive + 0.1f);
		Assert.False(hero.isDead);
		Assert.Equal(hero.maxHealth, hero.health);
		Assert.Equal(1, hero.healthBar2.fillAmount);
	}

	[Fact]
	public void Meteor_MudboardRefusedHitsEnemiesPlaysDeath()
	{
		Play(0, ("Meteor", 1));
		Engine.Run(3);
		Tap("Attack/MeteorBooster");
		// This point is refused, and the refusal is logged with the text Mudboard is.
		TapAt(new Vector3(4.5f, 2.8f, 0));
		Assert.Contains("Mudboard is", log);
		TapAt(Enemy.enemies[0].transform.position);
		// Dropping the meteor uses up the one stored meteor.
		Assert.Equal(0, PlayerPrefs.GetInt("Meteor"));
		Engine.Run(0.6f);
		Assert.Empty(Enemy.enemies);
		Assert.Equal(200 + 30, WorldController.gold);
		Assert.Equal("death", GameSoundController.instance.source.clip.name);
	}

	[Fact]
	public void Meteor_ClickAgain_Cancels()
	{
		Play(0, ("Meteor", 1));
		Tap("Attack/MeteorBooster");
		Assert.True(Find("@PolyNav2D").GetComponent<PolygonCollider2D>().enabled);
		// aiming with no finger down
		Engine.Frame();
		// Input.GetTouch in the stub throws ArgumentException when no finger is down. A logged
		// line that starts with that name would show the aiming code read a touch that isn't
		// there.
		Assert.DoesNotContain(log, line => line.StartsWith("ArgumentException"));
		Tap("Attack/MeteorBooster");
		Assert.False(Find("@PolyNav2D").GetComponent<PolygonCollider2D>().enabled);
		TapAt(Vector3.zero);
		Assert.False(Active("Meteor(Clone)"));
	}

	[Fact]
	public void Quagmire_PlacedAtTapSlowsEnemies_NextBattleNotAiming()
	{
		Play(0, ("Quagmire", 2));
		Engine.Run(1);
		Enemy enemy = Enemy.enemies[0];
		Tap("Attack/QuagmireBooster");
		Engine.Frame();
		Assert.DoesNotContain(log, line => line.StartsWith("ArgumentException"));
		// The quagmire goes 0.3 to the right of the enemy, and one of the two stored uses is
		// spent.
		TapAt(enemy.transform.position + Vector3.right * 0.3f);
		Assert.Equal(1, PlayerPrefs.GetInt("Quagmire"));
		Assert.Equal("1", Text("Attack/QuagmireBooster/Count"));
		float x = enemy.transform.position.x;
		Engine.Run(0.3f);
		// Over 0.3 s the enemy advances 0.3 × 0.5 = 0.15, compared to 2 decimals: half the speed
		// of 1.
		Assert.Equal(x + 0.3f * 0.5f, enemy.transform.position.x, 2);
		// The second booster tap is expected to stop aiming. After a replay, the tap at (4.5, 2.8)
		// must not spend another quagmire.
		Tap("Attack/QuagmireBooster");
		Tap("Pause");
		Tap("PauseMenu/Replay");
		Engine.Frame();
		TapAt(new Vector3(4.5f, 2.8f, 0));
		Assert.Equal(1, PlayerPrefs.GetInt("Quagmire"));
	}

	[Fact]
	public void Pause_StopsTheGameBackMuteReplay()
	{
		Play(0);
		Engine.Run(1);
		Tap("Pause");
		Vector3 enemy = Enemy.enemies[0].transform.position;
		Engine.Run(20);
		// Twenty seconds of frames while paused leave the enemy and the wave counter unchanged.
		Assert.Equal(enemy, Enemy.enemies[0].transform.position);
		Assert.Equal("1/2", Text("World/Waves"));
		Tap("PauseMenu/Mute");
		// Muting stores isSound as 1 and sets the listener volume to 0.
		Assert.Equal(1, PlayerPrefs.GetInt("isSound"));
		Assert.Equal(0, AudioListener.volume);
		Tap("PauseMenu/Back");
		Assert.False(UIPause.isPause || Active("PauseMenu"));
		Assert.Equal(1, Time.timeScale);
		Tap("Pause");
		Tap("PauseMenu/Replay");
		Engine.Frame();
		// Replaying spends 22 of the 500 mana.
		Assert.Equal(500 - 22, PlayerPrefs.GetInt("Mana"));
		Assert.True(Active("level-1(Clone)"));
		// The drag moves the pointer from y 300 up to y 400, and the camera is expected to drop
		// below y 0.
		Engine.Drag(640, 300, 640, 400);
		Assert.True(Camera.main.transform.position.y < 0);
	}

	[Fact]
	public void ReplayWithTooLittleEnergy_OpensPanel()
	{
		Play(0);
		// 5 mana is below the 22 a replay needs, so the panel opens and no mana is spent.
		UIResources.instance.Mana = 5;
		Tap("Pause");
		Tap("PauseMenu/Replay");
		Assert.True(Active("NoEnergyPanel"));
		Assert.Equal(5, UIResources.instance.Mana);
	}

	[Fact]
	public void ListedLevel_FreezesUntilOK()
	{
		Play(2);
		// Level index 2 opens the Unlock panel with time frozen at 0 until OK is tapped.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Tower 2 is ready to build.", Text("Unlock/Text"));
		Tap("Unlock/OK");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("Unlock"));
	}

	[Fact]
	public void DragScrollsTapClosesMenusScreenFits()
	{
		Play(0);
		// The fitted camera size is checked to 2 decimals against 5.01.
		Assert.Equal(5.01f, Camera.main.orthographicSize, 2);
		Assert.Equal(Vector3.one * .65f, Find("Background").transform.localScale);
		Assert.Equal("UI", Find("TowerBuilder(Clone)/Build1").GetComponent<MeshRenderer>().sortingLayerName);
		Engine.Drag(640, 300, 640, 400);
		Assert.True(Camera.main.transform.position.y < 0);
		Tap("Flag3");
		Engine.Run(0.3f);
		// A tap on an empty point shrinks the open builder back to scale zero.
		TapAt(new Vector3(2, -2, 0));
		Assert.Equal(Vector3.zero, Find("TowerBuilder(Clone)").transform.localScale);
	}

	[Fact]
	public void Space_TakesScreenshot()
	{
		Play(0);
		int before = Directory.GetFiles(".", "capture*.png").Length;
		// In the stub, a screenshot writes a fixed one-pixel PNG file. Afterwards the test deletes
		// every capture*.png in the working folder, including any files that were there before.
		Engine.Key(KeyCode.Space);
		Assert.True(Directory.GetFiles(".", "capture*.png").Length > before);
		foreach (string file in Directory.GetFiles(".", "capture*.png")) File.Delete(file);
	}
}
