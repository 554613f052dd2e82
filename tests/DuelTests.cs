/*
 * Drives duel mode from the menu's DuelButton and checks both the offline match against the bot
 * and the online match that runs over the PhotonNetwork test double. Online marks an opponent as
 * waiting before the tap, which makes the duel go online. Sent returns the parameters of the
 * newest outgoing call with a given method name. BuildTower places a tower on Flag1 and returns
 * the name in its instantiation data, which the sync calls use to pick out that tower.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class DuelTests
{
	static void Online(params (string key, int value)[] prefs)
	{
		Start(prefs);
		PhotonNetwork.opponentWaiting = true;
		Tap("Buttons/DuelButton");
		Engine.Run(0.3f);
		Assert.True(WorldController.isPVP && WorldController.isOnline);
	}

	// each call goes on PVPState's own view
	static object[] Sent(string method)
	{
		// Last picks the newest call with that name, so calls of the same method from earlier
		// steps don't match.
		var call = PhotonNetwork.sent.Last(c => c.method == method);
		Assert.Equal("PhotonConnecter(Clone)", call.sender.name);
		return call.parameters;
	}

	static string BuildTower()
	{
		Open("Flag1");
		Tap("TowerBuilder(Clone)/Build1");
		return (string)Find("Tower1(Clone)").GetComponent<PhotonView>().instantiationData[0];
	}

	[Fact]
	public void Bot_TwoLanesTwoHeroesBoostersAndPauseHidden()
	{
		Start();
		// left over from a campaign pick of level 3, which has a new-thing panel
		WorldInput.level = 2;
		Tap("Buttons/DuelButton");
		Engine.Run(1.2f);
		Assert.True(Active("PvpBot(Clone)") && Active("Hero(Clone)") && Active("HeroPvp(Clone)"));
		// There is one PolyNav2D for each of the duel's two lanes.
		Assert.Equal(2, Object.FindObjectsOfType<PolyNav2D>().Length);
		Assert.False(Active("Attack") || Active("MudBoard") || Active("Pause") || Active("Unlock"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new[] { "PvP1", "PvP2" }, Enemy.enemies.Select(e => e.level).Distinct().OrderBy(l => l));
	}

	[Fact]
	public void PauseInDuel_OpensExitPanel()
	{
		Start();
		Tap("Buttons/DuelButton");
		Engine.Frame();
		GameObject pause = Find("Pause");
		pause.GetComponent<Button>().onClick.Invoke();
		Assert.True(Active("ExitPanel"));
		Assert.False(Active("PauseMenu"));
	}

	[Fact]
	public void Online_ConnecterWorldLabelAndNamedTower()
	{
		Online();
		Assert.True(Active("PhotonConnecter(Clone)") && Active("Pvp(Clone)"));
		Assert.Equal("1/\u221E", Text("World/Waves"));
		Assert.StartsWith("Tower", BuildTower());
	}

	[Fact]
	public void SendsUpgradeSellMoveAndLose()
	{
		Online(("Tower0", 1));
		string name = BuildTower();
		Open("Tower1(Clone)");
		Tap("TowerInfo(Clone)/Upgrade");
		Assert.Equal(name, Sent("UpdateTower")[0]);
		Engine.Run(0.3f);
		Open("Tower1(Clone)");
		Tap("TowerInfo(Clone)/Sell");
		Assert.Equal(name, Sent("DeleteTower")[0]);
		Engine.Run(0.3f);
		// A tap at world point (2,0,0) should send a hero move whose x is 2, checked to two
		// decimals.
		Vector3 point = Camera.main.WorldToScreenPoint(new Vector3(2, 0, 0));
		Engine.Tap(point.x, point.y);
		Assert.Equal(2f, ((Vector3)Sent("UpdateHeroMove")[0]).x, 2);
		// With no lives left, the next frame sends UpdateNewPlayer with true.
		WorldController.lives = 0;
		Engine.Frame();
		Assert.Equal(true, Sent("UpdateNewPlayer")[0]);
	}

	[Fact]
	public void ReceivesOpponentCalls()
	{
		Online();
		string name = BuildTower();
		GameObject connecter = Find("PhotonConnecter(Clone)");
		// a scene view with no instantiation data, found before the tower
		new GameObject("SceneView").AddComponent<PhotonView>();
		PhotonNetwork.Receive(connecter, "UpdateTower", name);
		// An upgrade received for the tower's name raises its Attack level to 1.
		Assert.Equal(1, Find("Tower1(Clone)").GetComponent<Attack>().level);
		PhotonNetwork.Receive(connecter, "DeleteTower", name);
		Engine.Frame();
		Assert.False(Active("Tower1(Clone)"));
		PhotonNetwork.Receive(connecter, "UpdateHeroMove", new Vector3(3, -2, 0));
		// Three seconds give the opponent's hero time to walk to the received target.
		Engine.Run(3);
		Assert.Equal(new Vector3(3, -2, 0), Find("HeroPvp(Clone)").transform.position);
		PhotonNetwork.Receive(Find("HeroPvp(Clone)"), "ResetPosition", new Vector3(1, 1, 0));
		Assert.Equal(new Vector3(1, 1, 0), Find("HeroPvp(Clone)").transform.position);
		PhotonNetwork.Receive(connecter, "UpdateNewPlayer", true);
		// The opponent's UpdateNewPlayer true leads to the win panel once the victory delay has
		// passed.
		Engine.Run(3.5f);
		Assert.True(Active("Victory/Win"));
	}

	[Fact]
	public void OpponentLeavesWithLivesLeft_Wins()
	{
		Online();
		// An opponent who leaves while this player still has lives gives a win with no Next
		// button, and the connection is closed.
		PhotonNetwork.OpponentLeft();
		Engine.Run(3.5f);
		Assert.True(Active("Victory/Win"));
		Assert.False(Active("Victory/ButtonsArea/Next"));
		Assert.False(PhotonNetwork.connected);
	}
}
