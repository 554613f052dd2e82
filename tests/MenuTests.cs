/*
 * Exercises the main menu and level flow through the Game helpers. It covers starting resources,
 * tutorial timing, level choice and its mana cost, the heroes, wheel, boosters, towers and store
 * panels, and camera dragging. It also checks what the victory, loss and pause screens pay or
 * load. Start can seed PlayerPrefs with key-value pairs and Play starts a level by index, and each
 * test reads the results from UI text, active objects, UIResources and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void FirstStart_ShowsResourcesAndTutorialOnce()
	{
		Start();
		Assert.Equal(new[] { "150", "75", "25" }, new[] { Text("Resources/Gold"), Text("Resources/Mana"), Text("Resources/Crystal") });
		Assert.Equal(75, PlayerPrefs.GetInt("Mana"));
		Assert.Equal(-1, Screen.sleepTimeout);
		// The tutorial is still closed at 4.5 s and open by 5.5 s. After the menu is reloaded it
		// doesn't show again, and the Photon connection is dropped.
		Engine.Run(4.5f);
		Assert.False(Active("Resources/Tutorial"));
		Engine.Run(1);
		Assert.True(Tutorials.isTutOpen);
		PhotonNetwork.connected = true;
		Engine.LoadLevel(0);
		Engine.Run(6);
		Assert.False(PhotonNetwork.connected);
		Assert.False(Active("Resources/Tutorial"));
	}

	[Fact]
	public void NegativeValue_IsRefusedAndNoManaOpensShop()
	{
		Start();
		// Negative assignments leave gold and mana unchanged, and the attempt on mana opens the
		// store.
		UIResources.instance.Gold = -1;
		UIResources.instance.Mana = -1;
		Assert.Equal(150, UIResources.instance.Gold);
		Assert.Equal(75, UIResources.instance.Mana);
		Assert.True(Active("Store"));
	}

	[Fact]
	public void TapLevel_SpendsManaAndLoadsIt()
	{
		Start();
		Engine.Run(5.5f);
		Tap("Levels/Level1");
		// The tap first animates the menu buttons out. The loader then shows and 11 mana is
		// charged (75 to 64), and level-1 loads as WorldInput.level 0.
		Assert.Equal("MoveOut", Find("Buttons").GetComponent<Animator>().state);
		Engine.Run(0.5f);
		Assert.False(Tutorials.isTutOpen);
		Engine.Run(1.1f);
		Assert.True(Active("Loader"));
		Assert.Equal(64, UIResources.instance.Mana);
		Engine.Run(5);
		Assert.Equal(0, WorldInput.level);
		Assert.True(Active("level-1(Clone)"));
	}

	[Fact]
	public void LockedLevelsHiddenAndMaxLevelRed()
	{
		Start(("Level1", 1), ("maxLevel", 1));
		Assert.True(Active("Levels/Level2/Red"));
		Assert.True(Active("Levels/Level1/White"));
		Assert.False(Active("Levels/Level3"));
	}

	[Fact]
	public void TooLittleMana_OpensPanelAndSpendsNothing()
	{
		Start(("Mana", 10));
		Tap("Levels/Level1");
		Assert.True(Active("NoManaPanel"));
		Engine.Run(7);
		Assert.Equal(10, UIResources.instance.Mana);
		Assert.False(Active("World"));
		// mana spent during the 1.5 s delay: the panel, and the button ready for a new tap
		Tap("NoManaPanel/Close");
		UIResources.instance.Mana = 20;
		Tap("Levels/Level1");
		// Mana falls back to 10 within the delay, so the no-mana panel must open instead of the
		// world.
		UIResources.instance.Mana = 10;
		Engine.Run(2);
		Assert.True(Active("NoManaPanel"));
		Tap("NoManaPanel/Close");
		UIResources.instance.Mana = 20;
		Tap("Levels/Level1");
		Engine.Run(7);
		Assert.True(Active("World"));
	}

	[Fact]
	public void OpenPanel_StopsTheLoad()
	{
		Start();
		Tap("Buttons/StoreButton");
		Tap("Levels/Level1");
		Engine.Run(7);
		Assert.Equal(75, UIResources.instance.Mana);
		Assert.False(Active("World"));
		Tap("Store/Close");
		Tap("Levels/Level1");
		Engine.Run(7);
		Assert.True(Active("World"));
	}

	[Fact]
	public void Drag_MovesCameraWithinBounds()
	{
		Start();
		Engine.Drag(640, 200, 640, 400);
		float y = Camera.main.transform.position.y;
		Assert.True(y < 0);
		// Two long upward drags push the camera to its limit, where its top edge rests at y 5.
		Engine.Drag(640, 600, 640, 100);
		Engine.Drag(640, 600, 640, 100);
		Assert.Equal(5 - Camera.main.orthographicSize, Camera.main.transform.position.y, 3);
	}

	[Fact]
	public void Heroes_BuyAndSelect()
	{
		// Hero 1 costs 25 of the 40 crystals, leaving 15. Hero 2 is not bought with those 15, and
		// the store opens instead.
		Start(("Crystal", 40));
		Tap("Buttons/HeroesButton");
		Assert.True(Active("Heroes/0/Selected"));
		Assert.Equal("25", Text("Heroes/1/Locked/Price"));
		Tap("Heroes/1");
		Assert.Equal(15, UIResources.instance.Crystal);
		Assert.True(Active("Heroes/1/Selected") && Active("Heroes/0/Available"));
		Tap("Heroes/0");
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedHero"));
		Assert.True(Active("Heroes/1/Available"));
		Tap("Heroes/2");
		Assert.Equal(15, UIResources.instance.Crystal);
		Assert.True(Active("Store") && !Active("Heroes"));
	}

	[Fact]
	public void Wheel_PaysTheRewardItStopsOn()
	{
		Start();
		Tap("Buttons/WheelButton");
		// A spin costs 5 crystals (25 to 20). The third word of the reward text is the amount,
		// paid as mana or gold, and 800 is paid exactly when the wheel stops between 291 and 336
		// degrees.
		Tap("Spin/Spin");
		Assert.Equal(20, UIResources.instance.Crystal);
		Engine.Run(5);
		string reward = Text("Spin/Reward");
		int amount = int.Parse(reward.Split(' ')[2]);
		float z = Find("Spin/Wheel").transform.localEulerAngles.z;
		if (reward.EndsWith("MANA!")) Assert.Equal(75 + amount, UIResources.instance.Mana);
		else Assert.Equal(150 + amount, UIResources.instance.Gold);
		Assert.Equal(z >= 291 && z < 336, amount == 800);
	}

	[Fact]
	public void TooFewCrystals_OpensStore()
	{
		Start(("Crystal", 4));
		Tap("Buttons/WheelButton");
		Tap("Spin/Spin");
		Assert.Equal(4, UIResources.instance.Crystal);
		Assert.True(Active("Store") && !Active("Spin"));
	}

	[Fact]
	public void Boosters_BoughtWithGold()
	{
		Start(("Gold", 700));
		Tap("Buttons/BoostersButton");
		// Meteor and quagmire take 600 of the 700 gold. The second quagmire is refused with 100
		// left and opens the no-gold panel.
		Tap("Boosters/BuyMeteor");
		Tap("Boosters/BuyQuagmire");
		Assert.Equal(100, UIResources.instance.Gold);
		Assert.Equal(1, PlayerPrefs.GetInt("Meteor"));
		Assert.Equal("1", Text("Boosters/QuagmireCount"));
		Tap("Boosters/BuyQuagmire");
		Assert.Equal(1, PlayerPrefs.GetInt("Quagmire"));
		Assert.True(Active("NoGoldPanel") && !Active("Boosters"));
	}

	[Fact]
	public void TowerUpgrade_LockedRowsPriceAndMax()
	{
		Start(("Gold", 1500), ("Tower0", 1));
		Tap("Buttons/TowersButton");
		Assert.Equal("Unlock at Level 3", Text("Towers/Tower1/Price"));
		Assert.Equal("600", Text("Towers/Tower0/Price"));
		// From upgrade level 1, the two upgrades cost 600 and then 800 (1500 - 600 - 800 = 100)
		// and reach level 3, shown as MAX. Tower 4 cannot then be upgraded from 100.
		Tap("Towers/Tower0/Upgrade");
		Tap("Towers/Tower0/Upgrade");
		Assert.Equal(100, UIResources.instance.Gold);
		Assert.Equal(3, PlayerPrefs.GetInt("Tower0"));
		Assert.Equal("MAX", Text("Towers/Tower0/Price"));
		Tap("Towers/Tower4/Upgrade");
		Assert.Equal(0, PlayerPrefs.GetInt("Tower4"));
		Assert.True(Active("NoGoldPanel") && !Active("Towers"));
	}

	[Fact]
	public void Store_UnpaidGivesNothingPaidGives()
	{
		Start();
		Tap("Buttons/StoreButton");
		// An unfinished purchase logs a failure and pays nothing. Finishing mana250 and crystal25
		// adds 250 mana (75 to 325) and 25 crystals (25 to 50).
		Tap("Store/gold1540");
		Assert.Contains("Product gold1540 purchase Failed", log);
		Assert.Equal(150, UIResources.instance.Gold);
		UM_InAppPurchaseManager.Client.Finish("mana250", true);
		UM_InAppPurchaseManager.Client.Finish("crystal25", true);
		Assert.Equal(325, UIResources.instance.Mana);
		Assert.Equal(50, UIResources.instance.Crystal);
		Engine.LoadLevel(0);
		Tap("Buttons/StoreButton");
		Tap("Store/gold1540");
		Assert.Equal(2, log.Count(line => line == "Product gold1540 purchase Failed"));
	}

	[Fact]
	public void AfterWin_PaysByLivesThenNextCostsMana()
	{
		Play(0);
		// Ninety seconds end level 1 with 13 lives, which pays 143 gold and 4 crystals with two of
		// the three stars.
		Engine.Run(90);
		Assert.Equal(13, WorldController.lives);
		Assert.Equal("143", Text("Victory/Coins"));
		Assert.Equal(150 + 143, UIResources.instance.Gold);
		Assert.Equal(25 + 4, UIResources.instance.Crystal);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
		var stars = Find("Victory").GetComponent<UIVictory>().stars;
		Assert.True(stars[1].enabled && !stars[2].enabled);
		Tap("Victory/ButtonsArea/Next");
		Engine.Frame();
		Assert.Equal(1, WorldInput.level);
		// The stored mana is expected at 500 less two charges of 11.
		Assert.Equal(500 - 11 - 11, PlayerPrefs.GetInt("Mana"));
		Assert.True(Active("level-2(Clone)"));
	}

	[Fact]
	public void NextAfterLevel24_MissingLevelLeavesTheEngineRunning()
	{
		// With 100 lives, up to 12000 frames run until victory. Next then logs an
		// ArgumentException because no level follows, and play goes on.
		Play(23);
		WorldController.lives = 100;
		for (int i = 0; i < 30 * 400 && !Active("Victory"); i++) Engine.Frame();
		Tap("Victory/ButtonsArea/Next");
		Engine.Frame();
		Assert.Contains(log, line => line.StartsWith("ArgumentException"));
		Assert.False(Active("Unlock"));
	}

	[Fact]
	public void AfterLoss_NothingPaidAndNextOnlyCloses()
	{
		Play(0);
		// With no lives the loss screen pays 0 coins and hides Next, and calling LoadNext directly
		// only closes the panel.
		WorldController.lives = 0;
		Engine.Run(3.5f);
		Assert.True(Active("Victory/Lose"));
		Assert.Equal("0", Text("Victory/Coins"));
		Assert.Equal(150, UIResources.instance.Gold);
		Assert.False(Active("Victory/ButtonsArea/Next"));
		Find("Victory").GetComponent<UIVictory>().LoadNext();
		Engine.Run(1);
		Assert.False(Active("Victory"));
	}

	[Fact]
	public void HomeFromPause_ClosesWithoutPay()
	{
		Play(0);
		Tap("Pause");
		Tap("PauseMenu/Home");
		Engine.Frame();
		Assert.False(Active("Victory"));
		Assert.Equal(150, UIResources.instance.Gold);
		Assert.False(UIPause.isPause);
	}

	[Fact]
	public void DuelButton_NoServer_DuelsTheBot()
	{
		Start();
		Tap("Buttons/DuelButton");
		Engine.Frame();
		Assert.True(WorldController.isPVP);
		Assert.False(WorldController.isOnline);
		Assert.True(Active("PvpBot(Clone)"));
	}
}
