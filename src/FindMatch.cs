/*
 * Connects to Photon and joins a random room. It starts the battle scene as an online duel once
 * two players are in, or as a bot duel when connecting fails.
 */
using UnityEngine;

public class FindMatch : Photon.PunBehaviour {

	public void OpenPvP () {
		gameObject.SetActive(true);
		PhotonNetwork.ConnectUsingSettings("1.0");
	}

	public override void OnConnectedToMaster () {
		PhotonNetwork.JoinRandomRoom();
	}

	public override void OnJoinedRoom () {
		if (PhotonNetwork.playerList.Length == 2) {
			Play(true);
		}
	}

	// no server: duel against the bot
	public override void OnFailedToConnectToPhoton (DisconnectCause cause) {
		Play(false);
	}

	private void Play (bool online) {
		WorldController.isPVP = true;
		WorldController.isOnline = online;
		Application.LoadLevel(1);
	}
}
