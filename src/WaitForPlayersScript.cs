/*
 * Runs the networked round clock: on the master client a once-per-second tick counts down the
 * start, game and wait phases in Main_menu and broadcasts each value by Photon RPC to all clients,
 * master included. Receivers copy the value unless they are master, then update the timer texts
 * and progress bars, play countdown voices and save at fixed seconds. At set points in the wait
 * phase, the master assigns spawn numbers, tallies map votes into the room's SpaceType and loads
 * the new scene, and the start countdown resets scores and flags. The chat RPC adds lines to
 * Main.addtext.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitForPlayersScript : MonoBehaviour {
    public GameObject progressGame;
    public GameObject progress;

    Text txt;
    Text txt2;

    public Text gametimer;
    public Text waitttimer;
    public Text selecttimer;
    public GameObject[] maps;

    /// <summary>
    /// SpaceType as it was before the vote. Set only on the master at wait second 15, and compared
    /// at second 11 to decide whether to load a new scene.
    /// </summary>
    byte zalspt;

    Color zalcol;

    AudioSource start20;
    AudioSource start15;
    AudioSource start10;
    AudioSource start5;
    AudioSource start3;
    AudioSource start2;
    AudioSource start1;

    public GameObject loadingmap;

    // Use this for initialization
    void Start() {
        // The AudioSource components must be on this object in this order, 20 down to 1 seconds.
        // Fewer than seven throws here.
        AudioSource[] adsc = GetComponents<AudioSource>();
        start20 = adsc[0];
        start15 = adsc[1];
        start10 = adsc[2];
        start5 = adsc[3];
        start3 = adsc[4];
        start2 = adsc[5];
        start1 = adsc[6];

        txt2 = waitttimer;
        txt = gametimer;
        zalcol = txt.color;
    }

    /// <summary>
    /// Only the master counts. Each phase decrements its counter, and a value above 250 right after
    /// the decrement means the byte wrapped below zero (0 becomes 255), which ends the phase.
    /// </summary>
    void timercall() {
        if (PhotonNetwork.isMasterClient) {
            if (Main_menu.multakfade == false && Main_menu.game_state == 3) {
                Main_menu.secStart--;

                // When the start countdown ends, the game phase begins (state 2) with staticmin
                // minutes and a reset wait counter.
                if (Main_menu.secStart > 250) {
                    Main_menu.game_state = 2;
                    Main_menu.nsec = Main_menu.staticNsec;
                    Main_menu.min = Main_menu.staticmin;
                    Main_menu.sec = 0;
                    Main_menu.secStart = 0;
                    Debug.Log("go to game");
                }

                gameObject.GetComponent<PhotonView>().RPC("settingstarttime", PhotonTargets.All, Main_menu.secStart);
            }

            if (Main_menu.multakfade == false && Main_menu.game_state == 2) {
                Main_menu.sec--;

                // On a wrapped second, the count borrows a minute (e.g. 2:00 becomes 1:59). At
                // 0:00 the wait phase (state 7) starts.
                if (Main_menu.sec > 250) {
                    if (Main_menu.min > 0) {
                        Main_menu.min--;
                        Main_menu.sec = 59;
                    }
                    else {
                        Main_menu.game_state = 7;
                        Main_menu.nsec = Main_menu.staticNsec;
                        Main_menu.secStart = Main_menu.staticsecStart;
                        Main_menu.sec = 0;
                        Debug.Log("go to endgame");
                    }
                }

                gameObject.GetComponent<PhotonView>().RPC("settinggametime", PhotonTargets.All, Main_menu.min, Main_menu.sec);
            }

            if (Main_menu.multakfade == false && Main_menu.game_state == 7) {
                Main_menu.nsec--;

                if (Main_menu.nsec > 250) {
                    Main_menu.game_state = 2;
                    Main_menu.nsec = 0;
                    Main_menu.min = Main_menu.staticmin;
                    Main_menu.secStart = Main_menu.staticsecStart;
                    Main_menu.sec = 0;

                    // Each player's Kills, Asist and Death are zeroed as the wait phase ends.
                    for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
                        ExitGames.Client.Photon.Hashtable hashposs = PhotonNetwork.playerList[i].customProperties;
                        hashposs["Kills"] = (byte)0;
                        hashposs["Asist"] = (byte)0;
                        hashposs["Death"] = (byte)0;
                        PhotonNetwork.playerList[i].SetCustomProperties(hashposs, null, false);
                    }
                }

                gameObject.GetComponent<PhotonView>().RPC("settingwaittime", PhotonTargets.All, Main_menu.nsec);
            }
        }
    }

    [PunRPC]
    public void Chat(string newLine, PhotonMessageInfo mi) {
        string author = mi.sender.name;

        if (mi.sender.ID == PhotonNetwork.player.ID) {
            author = "You";
        }

        if (Main.addtext != string.Empty) Main.addtext += "|";
        Main.addtext += "<color=#FFFFFFFF><size=25>" + author + ": " + newLine + "</size></color>";
    }
    [PunRPC]
    void settingwaittime(byte nsec) {
        if (!PhotonNetwork.isMasterClient) {
            Main_menu.nsec = nsec;
        }

        if (PhotonNetwork.isMasterClient && nsec == 5) {
            Debug.Log("NASTAVUJEM SPAWNY");

            int group1 = (int)PhotonNetwork.room.customProperties["Group1"];
            group1 = 0;

            // Player i in playerList gets SpawnNum i and is marked in Group1 through
            // Main_menu.Set32Bool.
            for (byte i = 0; i < PhotonNetwork.playerList.Length; i++) {
                group1 = Main_menu.Set32Bool(group1, true, i);
                Debug.Log("Priradeny spawn:" + i);

                ExitGames.Client.Photon.Hashtable hashposs = PhotonNetwork.playerList[i].customProperties;
                hashposs["SpawnNum"] = i;
                PhotonNetwork.playerList[i].SetCustomProperties(hashposs, null, false);
            }

            ExitGames.Client.Photon.Hashtable hash = PhotonNetwork.room.customProperties;
            hash["Group1"] = group1;
            PhotonNetwork.room.SetCustomProperties(hash, null, false);
        }


        if (nsec == 35) {
            Debug.Log("call save wait 35sec");
            Main_menu.SaveAllLocall();
        }
        if (nsec == 25) {
            Debug.Log("call save wait 25sec");
            Main_menu.SaveAllLocall();
        }


        if (nsec == 20 && Main_menu.Setting_voices) start20.Play();
        if (nsec == 15 && Main_menu.Setting_voices) start15.Play();
        if (nsec == 10 && Main_menu.Setting_voices) start10.Play();
        if (nsec == 5 && Main_menu.Setting_voices) start5.Play();
        if (nsec == 3 && Main_menu.Setting_voices) start3.Play();
        if (nsec == 2 && Main_menu.Setting_voices) start2.Play();
        if (nsec == 1 && Main_menu.Setting_voices) start1.Play();


        // The select timer shows the seconds left above 14, e.g. nsec 20 shows "06".
        if (nsec > 14) {
            int nsecx = nsec - 14;
            selecttimer.text = string.Format("{1:00}", 0, nsecx);
        }
        // Above 16 all four map objects show. At 14 every one but the chosen SpaceType is hidden.
        if (nsec > 16) {
            for (byte i = 0; i < 4; i++) {
                maps[i].SetActive(true);
            }
        }
        if (nsec == 14) {
            byte aft = (byte)PhotonNetwork.room.customProperties["SpaceType"];
            for (byte i = 0; i < 4; i++) {
                if (i != aft) {
                    maps[i].SetActive(false);
                }
            }
        }


        if (nsec == 9) {
            loadingmap.SetActive(false);
        }
        // At second 11 the loading panel appears, and the master reloads only if the vote changed
        // SpaceType. The scene index is SpaceType + 2, e.g. 1 loads scene 3. At second 9 the panel
        // is hidden.
        if (nsec == 11) {
            loadingmap.SetActive(true);
            Main_menu.secStart = Main_menu.staticsecStart;


            if (PhotonNetwork.isMasterClient) {
                byte spacetype = (byte)PhotonNetwork.room.customProperties["SpaceType"];

                if (spacetype != zalspt) {
                    PhotonNetwork.DestroyAll();
                    PhotonNetwork.LoadLevel(spacetype + 2);
                }
            }
        }


        txt2.text = string.Format("{1:00}", 0, nsec);
        // Fill rises as the wait runs down, e.g. staticNsec 40 and nsec 10 gives 0.75.
        progress.GetComponent<Image>().fillAmount = 1.0f - (1.0f / (Main_menu.staticNsec) * nsec);


        // At second 15 every client resets its own score properties and best-player flags. The
        // master also tallies map votes and resets room flags and scores.
        if (nsec == 15) {
            Main_menu.spawn_counter = 10;
            Main_menu.spawn_immnunity = true;

            ExitGames.Client.Photon.Hashtable hashposs = PhotonNetwork.player.customProperties;
            hashposs["Kills"] = (byte)0;
            hashposs["Asist"] = (byte)0;
            hashposs["Death"] = (byte)0;
            PhotonNetwork.player.SetCustomProperties(hashposs, null, false);

            Main_menu.bestplayer = false;
            Main_menu.bestasist = false;


            if (PhotonNetwork.isMasterClient) {
                byte[] map = new byte[6];

                for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
                    object mapVote = PhotonNetwork.playerList[i].customProperties["Map"];
                    // Only byte votes below 6 are counted, so a missing or bad vote is skipped.
                    if (mapVote is byte && (byte)mapVote < map.Length) {
                        map[(byte)mapVote]++;
                    }
                }

                byte[] sp = new byte[2];

                // The strict < keeps the lowest index on a tie, e.g. two votes each for maps 1 and
                // 3 picks 1. With no votes, map 0 wins.
                for (byte i = 0; i < 6; i++) {
                    if (sp[0] < map[i]) {
                        sp[0] = map[i];
                        sp[1] = i;
                    }
                }

                byte spacetype = (byte)PhotonNetwork.room.customProperties["SpaceType"];
                zalspt = spacetype;


                ExitGames.Client.Photon.Hashtable hash = PhotonNetwork.room.customProperties;
                hash["SpaceType"] = sp[1];
                hash["FlagB"] = 0;
                hash["FlagR"] = 0;
                hash["ScoreB"] = (byte)0;
                hash["ScoreR"] = (byte)0;
                PhotonNetwork.room.SetCustomProperties(hash, null, false);
                Main_menu.FlagPos = Vector3.zero;

            }
        }

    }

    private void Update() {
        // At most one tick per frame. The cap of 3 limits the catch-up after a stall to a few
        // extra ticks on later frames.
        mojTime += Time.deltaTime;
        if (mojTime >= 1) {
            timercall();
            mojTime--;
        }

        if (mojTime > 3) mojTime = 3;
    }

    float mojTime;

    [PunRPC]
    void settinggametime(byte min, byte sec) {
        if (!PhotonNetwork.isMasterClient) {
            Main_menu.min = min;
            Main_menu.sec = sec;
        }

        txt.text = string.Format("{0:0}:{1:00}", min, sec);
        // Fill is elapsed over total, e.g. staticmin 5 at 2:30 gives 1 - 150/300 = 0.5.
        progressGame.GetComponent<Image>().fillAmount = 1.0f - (1.0f / (Main_menu.staticmin * 60) * ((min * 60) + sec));

        // The timer turns red for the last ten seconds, 0:10 to 0:00.
        if (min == 0 && sec < 11) {
            txt.color = Color.red;
        }
        else {
            txt.color = zalcol;
        }
    }


    [PunRPC]
    void settingstarttime(byte sec) {
        if (!PhotonNetwork.isMasterClient) {
            Main_menu.secStart = sec;
        }

        if (sec == 35) {
            Debug.Log("call save wait 35sec");
            Main_menu.SaveAllLocall();
        }
        if (sec == 25) {
            Debug.Log("call save wait 25sec");
            Main_menu.SaveAllLocall();
        }


        if (sec == 20 && Main_menu.Setting_voices) start20.Play();
        if (sec == 15 && Main_menu.Setting_voices) start15.Play();
        if (sec == 10 && Main_menu.Setting_voices) start10.Play();
        if (sec == 5 && Main_menu.Setting_voices) start5.Play();
        if (sec == 3 && Main_menu.Setting_voices) start3.Play();
        if (sec == 2 && Main_menu.Setting_voices) start2.Play();
        if (sec == 1 && Main_menu.Setting_voices) start1.Play();


        if (sec <= 9) {
            loadingmap.SetActive(false);
        }


        if (sec == 1) {
            Main_menu.spawn_counter = 10;
            Main_menu.spawn_immnunity = true;
        }


        if (PhotonNetwork.isMasterClient && sec == 5) {
            Debug.Log("NASTAVUJEM SPAWNY");

            int group1 = (int)PhotonNetwork.room.customProperties["Group1"];
            group1 = 0;

            for (byte i = 0; i < PhotonNetwork.playerList.Length; i++) {
                group1 = Main_menu.Set32Bool(group1, true, i);
                Debug.Log("Priradeny spawn:" + i);

                ExitGames.Client.Photon.Hashtable hashposs = PhotonNetwork.playerList[i].customProperties;
                hashposs["SpawnNum"] = i;
                PhotonNetwork.playerList[i].SetCustomProperties(hashposs, null, false);
            }

            ExitGames.Client.Photon.Hashtable hash = PhotonNetwork.room.customProperties;
            hash["Group1"] = group1;
            PhotonNetwork.room.SetCustomProperties(hash, null, false);
        }


        if (PhotonNetwork.isMasterClient && sec == 1) {
            ExitGames.Client.Photon.Hashtable hash = PhotonNetwork.room.customProperties;
            hash["ScoreB"] = (byte)0;
            hash["ScoreR"] = (byte)0;
            hash["FlagB"] = 0;
            hash["FlagR"] = 0;
            PhotonNetwork.room.SetCustomProperties(hash, null, false);
            Main_menu.FlagPos = Vector3.zero;
        }

        txt2.text = string.Format("{1:00}", 0, sec);
        // The fill runs against staticsecStart rather than staticNsec.
        progress.GetComponent<Image>().fillAmount = 1.0f - (1.0f / Main_menu.staticsecStart * sec);
    }
}
