/*
 * Runs the map vote. A click highlights the chosen map's "zelena" tile and stores the map number
 * as a byte in the player's "Map" property. In state 7, every 0.3 s, it counts all players' votes
 * and shows the totals for maps 0–2.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;

public class SelectMap : MonoBehaviour {
	float timer;
public Text[] mapstext;
	void Start () {
	
	}
	
	public void ClickToMap (int num) {

		// All four highlights, 0 to 3, are dimmed before the chosen one is lit.
		for (int i = 0; i<4;i++)
		{
			if(GameObject.Find("zelena"+i))
			{GameObject.Find("zelena"+i).GetComponent<Image>().color = new Color(0.09f,0.09f,0.09f,1);}
		}

		GameObject.Find("zelena"+num).GetComponent<Image>().color = new Color(0.12f,1,0,1);
		var _hash = PhotonNetwork.player.customProperties;
		_hash["Map"] = (byte)num;
		PhotonNetwork.player.SetCustomProperties(_hash, null, false);
	}

	void Update () {
		if (Main_menu.game_state == 7)
		{
			timer += 1*Time.deltaTime;
			if (timer>0.3f)
			{
				timer = 0;
				byte[] numofclients = new byte [6];
				for (int j=0; j<PhotonNetwork.playerList.Length; ++j)
				{
					object mapValue = PhotonNetwork.playerList[j].customProperties["Map"];
					// Missing or non-byte values and numbers of 6 or above are skipped, so they
					// never index past the tally array.
					if (mapValue is byte && (byte)mapValue < numofclients.Length)
					{
						numofclients[(byte)mapValue]++;
					}
				}
				mapstext[0].text = string.Empty+numofclients[0];
				mapstext[1].text = string.Empty+numofclients[1];
				mapstext[2].text = string.Empty+numofclients[2];
			}
			
		}

		
	}
}
