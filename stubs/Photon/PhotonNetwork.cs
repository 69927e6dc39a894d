// Stands in for Photon PUN (offline mode): PhotonNetwork with one local player (ID 1) and the room held
// in this process. Callbacks (OnConnectedToPhoton, OnJoinedLobby, OnJoinedRoom, OnLeftRoom...) are sent
// by name to every active MonoBehaviour at once, inside the call that causes them, as PUN's offline
// mode does; the scripts' flows need that (NetworkManagerScript.Start reads the connection that
// OnConnectedToPhoton marks right after connecting).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public enum ClientState { PeerCreated, ConnectedToMaster, JoinedLobby, Joined }

public static class PhotonNetwork
{
	internal const int MaxViewIds = 1000;

	static ClientState state = ClientState.PeerCreated;
	static Room currentRoom;
	static PhotonPlayer localPlayer = new PhotonPlayer (1);
	static readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView> ();
	static readonly List<GameObject> instantiated = new List<GameObject> ();
	static readonly Dictionary<int, int> lastSubId = new Dictionary<int, int> ();

	public static bool offlineMode;
	public static bool autoJoinLobby = true;
	public static bool automaticallySyncScene;
	public static int sendRate = 20;
	public static int sendRateOnSerialize = 10;

	/// <summary>Host only (not PUN): forgets the room, the player's name and properties, the views, the instantiated objects and the settings, for a new run.</summary>
	public static void Reset ()
	{
		state = ClientState.PeerCreated;
		currentRoom = null;
		localPlayer = new PhotonPlayer (1);
		views.Clear ();
		instantiated.Clear ();
		lastSubId.Clear ();
		offlineMode = false;
		autoJoinLobby = true;
		automaticallySyncScene = false;
		sendRate = 20;
		sendRateOnSerialize = 10;
	}

	public static ClientState connectionStateDetailed { get { return state; } }

	public static bool connected { get { return state != ClientState.PeerCreated; } }

	public static bool inRoom { get { return currentRoom != null; } }

	public static Room room { get { return currentRoom; } }

	public static PhotonPlayer player { get { return localPlayer; } }

	public static PhotonPlayer[] playerList { get { return new[] { localPlayer }; } }

	/// <summary>Always in offline mode (as PUN); otherwise when this player made the room it is in.</summary>
	public static bool isMasterClient { get { return offlineMode || (currentRoom != null && currentRoom.masterClientId == localPlayer.ID); } }

	public static bool isNonMasterClientInRoom { get { return inRoom && !isMasterClient; } }

	public static int countOfPlayers { get { return connected ? 1 : 0; } }

	public static int countOfPlayersInRooms { get { return inRoom ? 1 : 0; } }

	public static double time { get { return Time.time; } }

	/// <summary>Connects at once to the (local) master server, then joins the lobby when autoJoinLobby is set.</summary>
	public static bool ConnectUsingSettings (string gameVersion)
	{
		if (connected) {
			Debug.LogWarning ("ConnectUsingSettings: already connected (" + state + ").");
			return false;
		}
		state = ClientState.ConnectedToMaster;
		Send ("OnConnectedToPhoton");
		ArriveOnMaster ();
		return true;
	}

	/// <summary>Leaves the room (its instantiated objects go) and the connection.</summary>
	public static void Disconnect ()
	{
		if (!connected) return;
		if (currentRoom != null) LeftRoomCleanup ();
		state = ClientState.PeerCreated;
		Send ("OnDisconnectedFromPhoton");
	}

	public static RoomInfo[] GetRoomList () { return currentRoom == null ? new RoomInfo[0] : new RoomInfo[] { currentRoom }; }

	public static bool JoinRandomRoom () { return JoinRandomRoom (null, 0); }

	/// <summary>The only room this process holds is the one this player is in, so no room is there to join: OnPhotonRandomJoinFailed.</summary>
	public static bool JoinRandomRoom (Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		if (!CanJoin ("JoinRandomRoom")) return false;
		Send ("OnPhotonRandomJoinFailed", (object)new object[] { (short)32760, "No match found" });
		return true;
	}

	/// <summary>Makes the room (a null name gets a unique one) with the options' properties, this player its master: OnCreatedRoom, OnJoinedRoom.</summary>
	public static bool CreateRoom (string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!CanJoin ("CreateRoom")) return false;
		EnterRoom (roomName ?? Guid.NewGuid ().ToString (), roomOptions);
		return true;
	}

	/// <summary>No other room exists in this process, so it is created.</summary>
	public static bool JoinOrCreateRoom (string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (string.IsNullOrEmpty (roomName)) {
			Debug.LogError ("JoinOrCreateRoom needs a room name.");
			return false;
		}
		if (!CanJoin ("JoinOrCreateRoom")) return false;
		EnterRoom (roomName, roomOptions);
		return true;
	}

	/// <summary>Leaves the room (its instantiated objects go): OnLeftRoom, then back on the master server (and lobby).</summary>
	public static bool LeaveRoom ()
	{
		if (currentRoom == null) {
			Debug.LogWarning ("LeaveRoom: not in a room.");
			return false;
		}
		LeftRoomCleanup ();
		state = ClientState.ConnectedToMaster;
		Send ("OnLeftRoom");
		if (currentRoom == null && state == ClientState.ConnectedToMaster) ArriveOnMaster ();
		return true;
	}

	public static bool SetMasterClient (PhotonPlayer masterClientPlayer)
	{
		if (currentRoom == null || !isMasterClient || masterClientPlayer == null || PhotonPlayer.Find (masterClientPlayer.ID) == null) {
			Debug.LogError ("SetMasterClient: only the master client can pass the role to a player in its room.");
			return false;
		}
		if (currentRoom.masterClientId != masterClientPlayer.ID) {
			currentRoom.masterClientId = masterClientPlayer.ID;
			Send ("OnMasterClientSwitched", masterClientPlayer);
		}
		return true;
	}

	/// <summary>Only the local player is here, and it cannot close its own connection this way.</summary>
	public static bool CloseConnection (PhotonPlayer kickPlayer)
	{
		Debug.LogError ("CloseConnection: " + (kickPlayer == null ? "no player given." : "player " + kickPlayer.ID + " is not another player of this room."));
		return false;
	}

	public static void LoadLevel (int levelNumber) { SceneManager.LoadScene (levelNumber); }

	/// <summary>Copies the prefab the host registered by that name, its views owned by this player.</summary>
	public static GameObject Instantiate (string prefabName, Vector3 position, Quaternion rotation, byte group)
	{
		return Instantiate (prefabName, position, rotation, group, null);
	}

	public static GameObject Instantiate (string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		if (currentRoom == null) {
			Debug.LogError ("Failed to Instantiate prefab " + prefabName + ": the client is not in a room.");
			return null;
		}
		return NetworkInstantiate (prefabName, position, rotation, localPlayer.ID);
	}

	/// <summary>Copies the prefab as an object of the room (scene view IDs 1..999); only the master client may.</summary>
	public static GameObject InstantiateSceneObject (string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		if (currentRoom == null || !isMasterClient) {
			Debug.LogError ("Failed to InstantiateSceneObject prefab " + prefabName + ": only the master client in a room may.");
			return null;
		}
		return NetworkInstantiate (prefabName, position, rotation, 0);
	}

	/// <summary>Removes an object made by Instantiate or InstantiateSceneObject, with its views.</summary>
	public static void Destroy (GameObject targetGo)
	{
		if (targetGo == null) {
			Debug.LogError ("PhotonNetwork.Destroy: the GameObject is null or already destroyed.");
			return;
		}
		PhotonView view = targetGo.GetComponentsInChildren<PhotonView> (true).FirstOrDefault ();
		if (view == null || view.instantiationId == 0) {
			Debug.LogError ("PhotonNetwork.Destroy: " + targetGo.name + " was not made by PhotonNetwork.Instantiate; it stays.");
			return;
		}
		RemoveInstantiated (targetGo);
	}

	/// <summary>Removes every object made by Instantiate or InstantiateSceneObject; only the master client may.</summary>
	public static void DestroyAll ()
	{
		if (!isMasterClient) {
			Debug.LogError ("DestroyAll: only the master client may.");
			return;
		}
		foreach (GameObject go in instantiated.ToList ()) RemoveInstantiated (go);
	}

	// ---- the stand-in's own workings ----

	internal static void Send (string callback, params object[] args) { Engine.SendToAll (callback, args); }

	internal static Hashtable Merge (Hashtable target, Hashtable props)
	{
		Hashtable changed = new Hashtable ();
		foreach (KeyValuePair<object, object> e in props.ToList ()) {
			changed [e.Key] = e.Value;
			if (e.Value == null) target.Remove (e.Key);
			else target [e.Key] = e.Value;
		}
		return changed;
	}

	static void ArriveOnMaster ()
	{
		if (autoJoinLobby) {
			state = ClientState.JoinedLobby;
			Send ("OnJoinedLobby");
			if (state == ClientState.JoinedLobby) Send ("OnReceivedRoomListUpdate");
		} else {
			Send ("OnConnectedToMaster");
		}
	}

	/// <summary>Room calls work offline without a connection (the room is local), or when connected, and not from inside a room.</summary>
	static bool CanJoin (string operation)
	{
		if (!offlineMode && !connected) {
			Debug.LogError (operation + ": not connected; connect first or use offline mode.");
			return false;
		}
		if (currentRoom != null) {
			Debug.LogError (operation + ": already in room " + currentRoom.name + ".");
			return false;
		}
		return true;
	}

	static void EnterRoom (string roomName, RoomOptions options)
	{
		Room made = new Room (roomName, options ?? new RoomOptions (), localPlayer.ID);
		currentRoom = made;
		state = ClientState.Joined;
		Send ("OnCreatedRoom");
		if (currentRoom == made) Send ("OnJoinedRoom");
	}

	static void LeftRoomCleanup ()
	{
		currentRoom = null;
		foreach (GameObject go in instantiated.ToList ()) RemoveInstantiated (go);
	}

	static GameObject NetworkInstantiate (string prefabName, Vector3 position, Quaternion rotation, int ownerId)
	{
		GameObject prefab = Engine.Prefab (prefabName);
		if (prefab == null) {
			Debug.LogError ("Failed to Instantiate prefab " + prefabName + ": no prefab of that name is registered.");
			return null;
		}
		PhotonView[] prefabViews = prefab.GetComponentsInChildren<PhotonView> (true);
		if (prefabViews.Length == 0) {
			Debug.LogError ("Failed to Instantiate prefab " + prefabName + ": it has no PhotonView.");
			return null;
		}
		List<int> ids = new List<int> ();
		foreach (PhotonView v in prefabViews) {
			int id = AllocateViewId (ownerId, ids);
			if (id == 0) {
				Debug.LogError ("Failed to Instantiate prefab " + prefabName + ": no free view ID left.");
				return null;
			}
			ids.Add (id);
		}
		// The copies carry the IDs from the start (their Awake sees them): set on the prefab's views
		// while it is copied, then put back.
		var kept = prefabViews.Select (v => (v.viewIDRaw, v.instantiationId)).ToArray ();
		GameObject go;
		try {
			for (int i = 0; i < prefabViews.Length; i++) {
				prefabViews [i].viewIDRaw = ids [i];
				prefabViews [i].instantiationId = ids [0];
			}
			go = (GameObject)UnityEngine.Object.Instantiate (prefab, position, rotation);
		} finally {
			for (int i = 0; i < prefabViews.Length; i++) (prefabViews [i].viewIDRaw, prefabViews [i].instantiationId) = kept [i];
		}
		foreach (PhotonView v in go.GetComponentsInChildren<PhotonView> (true)) Register (v);
		instantiated.RemoveAll (g => g == null);
		instantiated.Add (go);
		return go;
	}

	static void RemoveInstantiated (GameObject go)
	{
		instantiated.Remove (go);
		if (go == null) return;
		foreach (PhotonView v in go.GetComponentsInChildren<PhotonView> (true)) Unregister (v);
		UnityEngine.Object.Destroy (go);
	}

	/// <summary>A free view ID: the owner's player ID * 1000 + 1..999 (scene objects: 1..999), PUN style.</summary>
	internal static int AllocateViewId (int ownerId, ICollection<int> taken = null)
	{
		lastSubId.TryGetValue (ownerId, out int last);
		for (int n = 1; n < MaxViewIds; n++) {
			int sub = (last + n - 1) % (MaxViewIds - 1) + 1;
			int id = ownerId * MaxViewIds + sub;
			if (FindView (id) == null && (taken == null || !taken.Contains (id))) {
				lastSubId [ownerId] = sub;
				return id;
			}
		}
		return 0;
	}

	internal static void Register (PhotonView view)
	{
		if (view.viewID == 0) return;
		PhotonView there = FindView (view.viewID);
		if (there != null && !ReferenceEquals (there, view)) {
			Debug.LogError ("PhotonView ID " + view.viewID + " of " + view.gameObject.name + " is already used by " + there.gameObject.name + ".");
			return;
		}
		views [view.viewID] = view;
	}

	internal static void Unregister (PhotonView view)
	{
		if (views.TryGetValue (view.viewID, out PhotonView there) && ReferenceEquals (there, view)) views.Remove (view.viewID);
	}

	/// <summary>The live view of that ID in the scene, or null.</summary>
	internal static PhotonView FindView (int viewID)
	{
		if (!views.TryGetValue (viewID, out PhotonView view)) return null;
		if (view == null || !view.gameObject.inScene) {
			views.Remove (viewID);
			return null;
		}
		return view;
	}
}
