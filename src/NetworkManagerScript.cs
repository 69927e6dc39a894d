/*
 * Drives the Photon connection and matchmaking from the hangar scene, and decides which battle
 * scene a room loads. Start connects when needed and sets up the hangar camera and ship selection.
 * Each StartConnectRoom method resets shared Main_menu state, publishes zeroed player stats, then
 * joins or creates a room tagged by its C0 value: 0 for team, 1 for StartConnectRoom, 3 for
 * private, 4 for training. When a random join finds nothing, OnPhotonRandomJoinFailed creates the
 * room, and OnJoinedRoom has the master client load the scene chosen by SpaceType. Losing or
 * failing the connection switches to offline mode so the hangar stays usable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using ExitGames.Client.Photon;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;

public class NetworkManagerScript : MonoBehaviour
{
    private const string VERSION = "v0.1.6";
    public string roomName = "SMDOG";
    public Transform spawnPoint;
    private RoomOptions roomOptions;
    public GameObject exitpanel;
    public string playerPrefabName = "Main_Ship0";
    

    void Awake()
    {
        // Runs before Start, so without Main_menu.andctrl Photon is already offline when Start
        // checks the connection.
        if (!Main_menu.andctrl) { PhotonNetwork.offlineMode = true; }
    }

    void Start()
    {
        Main_menu.skip_intro = false;
        if (Main_menu.mselect == 2) Main_menu.hangar_connected = true;
        // Mode selection 3 with andctrl set leaves offline mode again, so the connect below can
        // reach the server.
        if (PhotonNetwork.offlineMode == true && Main_menu.mselect == 3 && Main_menu.andctrl == true) PhotonNetwork.offlineMode = false;
        // Lets other clients follow the master's LoadLevel call in OnJoinedRoom.
        PhotonNetwork.automaticallySyncScene = true;
        PhotonNetwork.autoJoinLobby = true;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        if (!PhotonNetwork.connected)
        {
            Debug.Log("hangar loaded version:" + Main_menu.VERSION);
            // The connect goes through the _Manager object's instance; its outcome arrives in
            // OnConnectedToPhoton or OnFailedToConnectToPhoton.
            GameObject.Find("_Manager").GetComponent<NetworkManagerScript>().StartMultak();
        }
        Camera.main.transform.position = GameObject.Find("cam_ph_start").transform.position;
        Camera.main.transform.rotation = GameObject.Find("cam_ph_start").transform.rotation;

        // The camera is placed at the cam_ph_start marker before ship selection begins.
        GameObject.Find("GameController").GetComponent<Menu_selectship>().StartSelect();
    }


    public void StartMultak()
    {
        Debug.Log("get server connection");
        // The version string is sent with the connection, and Photon only matches clients that use
        // the same version.
        PhotonNetwork.ConnectUsingSettings(Main_menu.VERSION);
    }

    public void StartConnectRoomTeam()
    {
        // Clears the first 31 WinOpen flags so no menu window stays marked open when the room
        // loads.
        for (int i = 0; i < 31; i++) Main_menu.WinOpen[i] = false;
        Main_menu.ChangeSign = false;
        if (Main_menu.CrossThis == 1) PhotonNetwork.player.name = Main_menu.MyPlatform + " " + Main_menu.p_namem; else PhotonNetwork.player.name = Main_menu.p_namem;

        ExitGames.Client.Photon.Hashtable Myproperties;
        // Per-player stats start at zero; only Rank carries the player level, and the byte cast
        // wraps any level above 255.
        byte PropKills = 0, PropDeath = 0, PropAsist = 0, PropRank = (byte)Main_menu.p_levelm, PropMap = 0, PropTeam = 0, PropSpawnN = 0;
        Myproperties = new ExitGames.Client.Photon.Hashtable() { { "C0", 0 }, };
        Myproperties["Kills"] = PropKills; Myproperties["Death"] = PropDeath; Myproperties["Asist"] = PropAsist; Myproperties["Rank"] = PropRank; Myproperties["Map"] = PropMap;
        Myproperties["Team"] = PropTeam; Myproperties["SpawnNum"] = PropSpawnN;
        PhotonNetwork.player.SetCustomProperties(Myproperties);

        // The match timer restarts from the static default values.
        Main_menu.min = Main_menu.staticmin;
        Main_menu.sec = 0;
        Main_menu.nsec = Main_menu.staticNsec;
        Main_menu.secStart = Main_menu.staticsecStart;

        // These options are stored in the field, but JoinRandomRoom below does not take them; a
        // new room gets its properties from OnPhotonRandomJoinFailed.
        roomOptions = new RoomOptions() { IsVisible = true, IsOpen = true, MaxPlayers = 8 };
        roomOptions.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
        byte cspace;
        // Random.Range with int bounds excludes the upper bound, so SpaceType is 0, 1 or 2, which
        // OnJoinedRoom turns into scene 2, 3 or 4.
        cspace = (byte)UnityEngine.Random.Range(0, 3);
        roomOptions.CustomRoomProperties["GState"] = (byte)6;
        roomOptions.CustomRoomProperties["ScoreB"] = (byte)0;
        roomOptions.CustomRoomProperties["ScoreR"] = (byte)0;
        roomOptions.CustomRoomProperties["FlagB"] = 0;
        roomOptions.CustomRoomProperties["FlagR"] = 0;
        roomOptions.CustomRoomProperties["SpaceType"] = cspace;
        int c32;
        c32 = 0;
        // Group1 is built by Main_menu.Set32Bool from 0 with true at index 0; Group2 starts at 0.
        c32 = Main_menu.Set32Bool(c32, true, 0);
        roomOptions.CustomRoomProperties["Group1"] = c32;
        roomOptions.CustomRoomProperties["Group2"] = 0;
        Main_menu.game_state = 6;

        Myproperties = new ExitGames.Client.Photon.Hashtable() { { "C0", 0 }, };
        byte expData = 8;
        // Matches only rooms whose lobby property C0 is 0 and that allow 8 players; when none
        // exists, Photon calls OnPhotonRandomJoinFailed.
        PhotonNetwork.JoinRandomRoom(Myproperties, expData);
    }

    public void StartConnectRoomPrivate()
    {
        for (int i = 0; i < 31; i++) Main_menu.WinOpen[i] = false;
        Main_menu.ChangeSign = false;
        if (Main_menu.CrossThis == 1) PhotonNetwork.player.name = Main_menu.MyPlatform + " " + Main_menu.p_namem; else PhotonNetwork.player.name = Main_menu.p_namem;

        ExitGames.Client.Photon.Hashtable Myproperties;
        byte PropKills = 0, PropDeath = 0, PropAsist = 0, PropRank = (byte)Main_menu.p_levelm, PropMap = 0, PropTeam = 0, PropSpawnN = 0;
        Myproperties = new ExitGames.Client.Photon.Hashtable();
        Myproperties["Kills"] = PropKills; Myproperties["Death"] = PropDeath; Myproperties["Asist"] = PropAsist; Myproperties["Rank"] = PropRank; Myproperties["Map"] = PropMap;
        Myproperties["Team"] = PropTeam; Myproperties["SpawnNum"] = PropSpawnN;
        PhotonNetwork.player.SetCustomProperties(Myproperties);

        Main_menu.min = Main_menu.staticmin;
        Main_menu.sec = 0;
        Main_menu.nsec = Main_menu.staticNsec;
        Main_menu.secStart = Main_menu.staticsecStart;

        roomOptions = new RoomOptions() { IsVisible = true, IsOpen = true, MaxPlayers = 8 };
        byte cspace;
        cspace = (byte)UnityEngine.Random.Range(0, 3);
        // Private rooms carry C0 = 3, and C0 is the only property exposed to the lobby.
        roomOptions.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "C0", 3 }, { "SpaceType", cspace }, { "GState", (byte)6 }, { "ScoreB", (byte)0 }, { "ScoreR", (byte)0 }, { "FlagB", 0 }, { "FlagR", 0 } };
        int c32;
        c32 = 0;
        c32 = Main_menu.Set32Bool(c32, true, 0);
        roomOptions.CustomRoomProperties["Group1"] = c32;
        roomOptions.CustomRoomProperties["Group2"] = 0;
        Main_menu.game_state = 6;

        roomOptions.CustomRoomPropertiesForLobby = new string[] { "C0" };
        // Joining by the shared Main_menu.privateroom name puts players who enter the same name in
        // one room; the options apply only when this call creates it.
        PhotonNetwork.JoinOrCreateRoom(Main_menu.privateroom, roomOptions, TypedLobby.Default);
    }

    public void StartConnectRoom()
    {
        for (int i = 0; i < 31; i++) Main_menu.WinOpen[i] = false;
        Main_menu.ChangeSign = false;
        if (Main_menu.CrossThis == 1) PhotonNetwork.player.name = Main_menu.MyPlatform + " " + Main_menu.p_namem; else PhotonNetwork.player.name = Main_menu.p_namem;

        ExitGames.Client.Photon.Hashtable Myproperties;
        byte PropKills = 0, PropDeath = 0, PropAsist = 0, PropRank = (byte)Main_menu.p_levelm, PropMap = 0, PropTeam = 0, PropSpawnN = 0;
        Myproperties = new ExitGames.Client.Photon.Hashtable();
        Myproperties["Kills"] = PropKills; Myproperties["Death"] = PropDeath; Myproperties["Asist"] = PropAsist; Myproperties["Rank"] = PropRank; Myproperties["Map"] = PropMap;
        Myproperties["Team"] = PropTeam; Myproperties["SpawnNum"] = PropSpawnN;
        PhotonNetwork.player.SetCustomProperties(Myproperties);

        roomOptions = new RoomOptions() { IsVisible = true, IsOpen = true, MaxPlayers = 8 };
        byte cspace;
        cspace = (byte)UnityEngine.Random.Range(0, 3);
        // Same room setup as the team path but with C0 = 1, and here the timer reset follows the
        // options.
        roomOptions.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "C0", 1 }, { "SpaceType", cspace }, { "GState", (byte)6 }, { "ScoreB", (byte)0 }, { "ScoreR", (byte)0 }, { "FlagB", 0 }, { "FlagR", 0 } };
        int c32;
        c32 = 0;
        c32 = Main_menu.Set32Bool(c32, true, 0);
        roomOptions.CustomRoomProperties["Group1"] = c32;
        roomOptions.CustomRoomProperties["Group2"] = 0;

        Main_menu.min = Main_menu.staticmin;
        Main_menu.sec = 0;
        Main_menu.nsec = Main_menu.staticNsec;
        Main_menu.secStart = Main_menu.staticsecStart;
        Main_menu.game_state = 6;

        Myproperties = new ExitGames.Client.Photon.Hashtable() { { "C0", 1 }, };
        byte expData = 8;
        // Expects C0 = 1, so it never matches team rooms tagged 0.
        PhotonNetwork.JoinRandomRoom(Myproperties, expData);

    }



    void OnJoinedLobby()
    {

    }

    private void OnConnectedToPhoton()
    {
        Debug.Log("Photon connected");
        // Lets the hangar proceed once the connection is up.
        Main_menu.hangar_connected = true;
    }

    private void OnJoinedRoom()
    {

        Debug.Log("Joined room and load level x. Room name: " + PhotonNetwork.room.name);
        // Only the master loads the scene; because automaticallySyncScene is on, other clients
        // follow it.
        if (PhotonNetwork.isMasterClient)
        {
            // The scene index is SpaceType + 2; for example, SpaceType 1 loads build index 3.
            PhotonNetwork.LoadLevel((byte)PhotonNetwork.room.customProperties["SpaceType"] + 2);
        }
    }

    public virtual void OnConnectedToMaster()
    {

    }
    void OnDisconnectedFromPhoton()
    {
        Debug.Log("Disconnect from photon");
        // Drops to offline mode and marks the hangar as connected so menus waiting on the flag are
        // not left hanging.
        PhotonNetwork.offlineMode = true;
        Main_menu.hangar_connected = true;
    }

    public void OnFailedToConnectToPhoton()
    {
        Debug.Log("Failed to connect photon");
        PhotonNetwork.offlineMode = true;
        Main_menu.hangar_connected = true;
    }

    


    public void StartConnectRoomTraining()
    {
        for (int i = 0; i < 31; i++) Main_menu.WinOpen[i] = false;
        Main_menu.ChangeSign = false;
        if (Main_menu.CrossThis == 1) PhotonNetwork.player.name = Main_menu.MyPlatform + " " + Main_menu.p_namem; else PhotonNetwork.player.name = Main_menu.p_namem;

        ExitGames.Client.Photon.Hashtable Myproperties;
        byte PropKills = 0, PropDeath = 0, PropAsist = 0, PropRank = (byte)Main_menu.p_levelm, PropMap = 0, PropTeam = 0, PropSpawnN = 0;
        Myproperties = new ExitGames.Client.Photon.Hashtable();
        Myproperties["Kills"] = PropKills; Myproperties["Death"] = PropDeath; Myproperties["Asist"] = PropAsist; Myproperties["Rank"] = PropRank; Myproperties["Map"] = PropMap;
        Myproperties["Team"] = PropTeam; Myproperties["SpawnNum"] = PropSpawnN;
        PhotonNetwork.player.SetCustomProperties(Myproperties);

        Main_menu.min = Main_menu.staticmin;
        Main_menu.sec = 0;
        Main_menu.nsec = Main_menu.staticNsec;
        Main_menu.secStart = Main_menu.staticsecStart;

        // Training rooms hold a single player.
        roomOptions = new RoomOptions() { IsVisible = true, IsOpen = true, MaxPlayers = 1 };
        byte cspace;
        cspace = (byte)UnityEngine.Random.Range(0, 3);
        // The random pick is overridden, so training always uses SpaceType 0 and loads scene 2.
        cspace = 0;
        roomOptions.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "C0", 4 }, { "SpaceType", cspace }, { "GState", (byte)6 }, { "ScoreB", (byte)0 }, { "ScoreR", (byte)0 }, { "FlagB", 0 }, { "FlagR", 0 } };
        int c32;
        c32 = 0;
        c32 = Main_menu.Set32Bool(c32, true, 0);
        roomOptions.CustomRoomProperties["Group1"] = c32;
        roomOptions.CustomRoomProperties["Group2"] = 0;

        Main_menu.game_state = 6;

        roomOptions.CustomRoomPropertiesForLobby = new string[] { "C0" };
        // A null name lets the server assign a unique room name.
        PhotonNetwork.CreateRoom(null, roomOptions, TypedLobby.Default);
    }

    public virtual void OnPhotonRandomJoinFailed()
    {
        Debug.Log("Random join failed, create new room");
        roomOptions = new RoomOptions() { IsVisible = true, IsOpen = true, MaxPlayers = 8 };
        byte cspace;
        cspace = (byte)UnityEngine.Random.Range(0, 3);
        // TeamBattle picks C0 = 0 or 1 for the new room, so later random joins expecting that
        // value can find it.
        if (Main_menu.TeamBattle == true)
            roomOptions.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "C0", 0 }, { "SpaceType", cspace }, { "GState", (byte)6 }, { "ScoreB", (byte)0 }, { "ScoreR", (byte)0 }, { "FlagB", 0 }, { "FlagR", 0 } };
        else
            roomOptions.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "C0", 1 }, { "SpaceType", cspace }, { "GState", (byte)6 }, { "ScoreB", (byte)0 }, { "ScoreR", (byte)0 }, { "FlagB", 0 }, { "FlagR", 0 } };
        int c32;
        c32 = 0;
        c32 = Main_menu.Set32Bool(c32, true, 0);
        roomOptions.CustomRoomProperties["Group1"] = c32;
        roomOptions.CustomRoomProperties["Group2"] = 0;
        // Exposing C0 to the lobby is what lets JoinRandomRoom filter rooms on it.
        roomOptions.CustomRoomPropertiesForLobby = new string[] { "C0" };


        PhotonNetwork.CreateRoom(null, roomOptions, TypedLobby.Default);
    }


    void OnLeftRoom()
    {

    }






    private void onLevelChangedHangar(Scene scene, LoadSceneMode m)
    {
        // Build index 1 is the hangar; these steps repeat Start's, so returning there reconnects
        // if needed and resets the camera and ship selection.
        if (scene.buildIndex == 1)
        {
            Debug.Log("hangar loaded");
            if (!PhotonNetwork.connected)
            {
                GameObject.Find("_Manager").GetComponent<NetworkManagerScript>().StartMultak();
            }

            Camera.main.transform.position = GameObject.Find("cam_ph_start").transform.position;
            Camera.main.transform.rotation = GameObject.Find("cam_ph_start").transform.rotation;

            GameObject.Find("GameController").GetComponent<Menu_selectship>().StartSelect();
        }
    }


    public void ResumeExitMultak()
    {
        // Index 25 of WinOpen is cleared together with hiding exitpanel, returning control to
        // play.
        Main_menu.WinOpen[25] = false;
        exitpanel.SetActive(false);
    }

    public void RealExitMultak()
    {
        // Progress is saved first, then windows are closed and game_state is set to 5 before
        // disconnecting and loading scene 0.
        HangarScript.SaveData();
        Main_menu.CloseAllWin = true;
        Main_menu.game_state = 5;
        PhotonNetwork.Disconnect();
        SceneManager.LoadScene(0);
    }
}
