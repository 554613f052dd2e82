/*
 * Resets time scale to 1, keeps the screen awake, and disconnects Photon when it is connected or
 * still connecting.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditorLoader : MonoBehaviour {
	void Awake(){
		Time.timeScale = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void Start () {
		if(PhotonNetwork.connected || PhotonNetwork.connecting){
			PhotonNetwork.Disconnect();
		}
	}
}
