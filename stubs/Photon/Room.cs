// Stands in for Photon PUN (offline mode): the local player (PhotonPlayer), the room held in this
// process (RoomInfo, Room) and what creating one takes (RoomOptions, TypedLobby).
using System.Collections.Generic;
using System.Linq;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PhotonPlayer
{
	readonly int actorId;
	readonly Hashtable properties = new Hashtable ();

	internal PhotonPlayer (int id) { actorId = id; }

	public int ID { get { return actorId; } }

	public string name { get; set; } = string.Empty;

	/// <summary>The player's own table: changes made to it are kept; SetCustomProperties also tells the scene.</summary>
	public Hashtable customProperties { get { return properties; } }

	/// <summary>Merges the given keys into the properties (a null value removes its key). Expected values are not checked: no one else writes them.</summary>
	public void SetCustomProperties (Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
	{
		if (propertiesToSet == null) return;
		Hashtable changed = PhotonNetwork.Merge (properties, propertiesToSet);
		PhotonNetwork.Send ("OnPhotonPlayerPropertiesChanged", (object)new object[] { this, changed });
	}

	/// <summary>The player of that ID in the room (only the local player exists), or null.</summary>
	public static PhotonPlayer Find (int ID) { return PhotonNetwork.playerList.FirstOrDefault (p => p.ID == ID); }
}

public class RoomInfo
{
	internal readonly string roomName;
	internal readonly Hashtable properties = new Hashtable ();
	readonly bool openValue, visibleValue;

	internal RoomInfo (string name, RoomOptions options)
	{
		roomName = name;
		openValue = options.IsOpen;
		visibleValue = options.IsVisible;
		if (options.CustomRoomProperties != null)
			foreach (KeyValuePair<object, object> e in options.CustomRoomProperties) properties [e.Key] = e.Value;
	}

	public string name { get { return roomName; } }

	public Hashtable customProperties { get { return properties; } }

	/// <summary>Players in the room: the local player only.</summary>
	public int playerCount { get { return 1; } }

	public bool open { get { return openValue; } }

	public bool visible { get { return visibleValue; } }
}

public class Room : RoomInfo
{
	internal Room (string name, RoomOptions options, int masterId) : base (name, options) { masterClientId = masterId; }

	public int masterClientId { get; internal set; }

	/// <summary>Merges the given keys into the room's properties (a null value removes its key). Expected values are not checked: no one else writes them.</summary>
	public void SetCustomProperties (Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
	{
		if (propertiesToSet == null) return;
		Hashtable changed = PhotonNetwork.Merge (properties, propertiesToSet);
		PhotonNetwork.Send ("OnPhotonCustomRoomPropertiesChanged", changed);
	}
}

public class RoomOptions
{
	public bool IsVisible = true;
	public bool IsOpen = true;
	public byte MaxPlayers;
	public Hashtable CustomRoomProperties;
	public string[] CustomRoomPropertiesForLobby = new string[0];
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby ();
}
