/*
 * In team battles, marks the map as a flag map on load, and on the master client also sets both
 * flag-drop flags.
 */
using UnityEngine;

public class FlagmapSet : MonoBehaviour
{
    private void Awake()
    {
        if (Main_menu.TeamBattle)
        {
            Main_menu.FlagsMap = true;
            if (PhotonNetwork.isMasterClient)
            {
                Main_menu.FlagBlueDrop = true;
                Main_menu.FlagRedDrop = true;
            }
        }
    }
}
