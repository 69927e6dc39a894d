/*
 * Handles networked pickups, either a "Bonus" or a team "Flag", through Photon RPCs. Room
 * properties FlagB and FlagR hold the ID of the player carrying each team's flag, with 0 meaning
 * not carried. The master client removes all flags and resets both properties whenever the game
 * leaves states 0, 2 and 6.
 */
using UnityEngine;

//This script will be placed on the prefabs, to be able for us to use RPC's on them.
//The class needs to extend Photon.MonoBehaviour instead of Monobehaviour
public class RpcCallsScript : Photon.MonoBehaviour
{
	public int team;
	public bool inbase;
	public string namex = "Bonus";
	private Transform[] spawnFlags; 

	void Start()
	{
		if (namex == "Flag")
		{
			spawnFlags = GameObject.Find("LocalSpawns").GetComponent<Spawns>().spawnFlags;
			// A flag spawned on either team spawn point counts as being at its base.
			if (transform.position == spawnFlags[0].position || transform.position == spawnFlags[1].position)
			{
				inbase = true;
			}

		}
	}

	void Update()
	{
		if (Main_menu.game_state != 2 && Main_menu.game_state != 0 && Main_menu.game_state != 6)
		{
		if (PhotonNetwork.isMasterClient && namex == "Flag")
			{
				Debug.Log("DESTROY ARTEFACT :"+namex+string.Empty+team);
				// Both carrier entries return to 0 and both drop flags are raised before the
				// object is destroyed on the network.
				var _hash = PhotonNetwork.room.customProperties;
				_hash ["FlagB"] = 0;
				_hash ["FlagR"] = 0;
				PhotonNetwork.room.SetCustomProperties(_hash, null, false); 
				Main_menu.FlagRedDrop = true;
				Main_menu.FlagBlueDrop = true;
				PhotonNetwork.Destroy(this.gameObject);
			}
		}
	}

	[PunRPC]
	void destroyit()
	{
		// Only a Bonus is removed here, and the bonus count drops by one.
		if (namex == "Bonus")
		{
			PhotonNetwork.Destroy(this.gameObject);
			Main_menu.numofbonus --;
		}
	}

	[PunRPC]
	void destroyitflag(int ownerID)
	{
		PhotonNetwork.Destroy(this.gameObject);
		var _hash = PhotonNetwork.room.customProperties;
			if (team == 1)
			_hash ["FlagB"] = ownerID;
			if (team == 2)
			_hash ["FlagR"] = ownerID;
			PhotonNetwork.room.SetCustomProperties(_hash, null, false); 
	}

	[PunRPC]
	void backitflag(byte point)
	{
		var _hash = PhotonNetwork.room.customProperties;
		if (team == 1)
		_hash ["FlagB"] = 0;
		if (team == 2)
		_hash ["FlagR"] = 0;
		PhotonNetwork.room.SetCustomProperties(_hash, null, false); 
		if (point == 1)
			Main_menu.FlagBlueDrop = true;
		if (point == 2)
			Main_menu.FlagRedDrop = true;
		Main_menu.FlagPos = Vector3.zero;
		PhotonNetwork.Destroy(this.gameObject);
	}
	
	//this functions are standard collison detection messages that Unity sends out
	void OnTriggerEnter(Collider aCol)
	{
	}
	
	void OnTriggerExit(Collider aCol)
	{
	}
}
