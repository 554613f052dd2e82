// Stand-in for Photon networking (a game server, not rebuilt): no server is reachable here, so
// connecting fails a frame later. The host's switch opponentWaiting serves one room where one
// opponent waits; calls to the opponent are kept in sent with the object whose view sent them,
// and the host delivers the opponent's.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets { Others }
public enum DisconnectCause { ExceptionOnConnect }
public class PunRPC : System.Attribute { }
public class PhotonMessageInfo { }

public class PhotonPlayer
{
	public bool IsMasterClient { get; private set; }
	public PhotonPlayer(bool isMasterClient) { IsMasterClient = isMasterClient; }
}

public class PhotonView : MonoBehaviour
{
	public object[] instantiationData;

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.sent.Add((gameObject, methodName, parameters));
		Engine.output("to the opponent: " + methodName + "(" + string.Join(", ", parameters) + ")");
	}
}

public static class PhotonNetwork
{
	// host switch: one room where one opponent waits
	public static bool opponentWaiting;
	public static List<(GameObject sender, string method, object[] parameters)> sent = new List<(GameObject, string, object[])>();
	public static bool connected, connecting, inRoom;
	public static PhotonPlayer player = new PhotonPlayer(true);
	static PhotonPlayer opponent = new PhotonPlayer(false);

	public static PhotonPlayer[] playerList { get { return inRoom ? new[] { player, opponent } : new[] { player }; } }

	public static void ConnectUsingSettings(string gameVersion)
	{
		connecting = true;
		Later(delegate (Photon.PunBehaviour b) {
			if (opponentWaiting) b.OnConnectedToMaster(); else b.OnFailedToConnectToPhoton(DisconnectCause.ExceptionOnConnect);
		}, delegate { connecting = false; connected = opponentWaiting; });
	}

	public static void JoinRandomRoom()
	{
		Later(delegate (Photon.PunBehaviour b) { b.OnJoinedRoom(); }, delegate { inRoom = connected; });
	}

	public static void Disconnect() { connected = connecting = inRoom = false; }

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data = null)
	{
		var go = (GameObject)Object.Instantiate(Resources.Load(prefabName), position, rotation);
		go.GetComponent<PhotonView>().instantiationData = data;
		return go;
	}

	// a frame later, as an answer from the server comes
	static void Later(System.Action<Photon.PunBehaviour> callback, System.Action state)
	{
		Engine.nextFrame.Add(delegate {
			state();
			foreach (var b in Object.FindObjectsOfType<Photon.PunBehaviour>()) callback(b);
		});
	}

	// host: the opponent calls a [PunRPC] method on the components of target
	public static void Receive(GameObject target, string methodName, params object[] parameters)
	{
		foreach (var b in target.GetComponents<MonoBehaviour>())
		{
			var m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetCustomAttribute<PunRPC>() == null) continue;
			var args = new List<object>(parameters);
			if (m.GetParameters().Length > args.Count) args.Add(new PhotonMessageInfo());
			m.Invoke(b, args.ToArray());
		}
	}

	// host: the opponent leaves the room
	public static void OpponentLeft()
	{
		inRoom = false;
		foreach (var b in Object.FindObjectsOfType<Photon.PunBehaviour>()) b.OnPhotonPlayerDisconnected(opponent);
	}
}

namespace Photon
{
	public class PunBehaviour : MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
		public virtual void OnConnectedToMaster() { }
		public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
		public virtual void OnJoinedRoom() { }
		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
	}
}
