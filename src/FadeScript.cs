/*
 * Drives an Image overlay from static state in Main_menu, checked every frame. While game_state is
 * 2, each instance sets the image and focuslost to match stop_rotation whenever it changes. With
 * EndGameFader set, each game_state change toggles the score table (solo or team), the wait and
 * select widgets and the overlay; entering state 7 also rebuilds the table and starts delayed
 * reward coroutines that show a panel, fireworks and sound, add one loot point and append a line
 * to Main.addtext. Instances without EndGameFader fade the image alpha to follow
 * Main_menu.multakfade, through multakfader or multakfader2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class FadeScript : MonoBehaviour
{
    public bool startfade;
    public bool multakfader;
    public bool multakfader2;
    private bool isfade;
    public bool EndGameFader;
    public GameObject PlayerTable;
    public GameObject PlayerTableTeam;
    public GameObject waittext;
    public GameObject mapselect;
    public GameObject waitpasik;
    public GameObject reward;
    public GameObject reward2;
    public GameObject reward3;
    public GameObject fireworks;
    public GameObject fireworks2;
    public GameObject fireworks3;
    /// <summary>
    /// First AudioSource on this object, fetched in Start only when EndGameFader is set; the reward
    /// coroutines that play it are started only on that path.
    /// </summary>
    AudioSource fwx;

    public GameObject selectpasik;
    public GameObject selecttext;

    public GameObject focuslost;

    /// <summary>
    /// Current overlay alpha for the multakfader paths, kept in 0..1; starting at 1 means that
    /// while multakfade is false the first frames fade down from opaque.
    /// </summary>
    private float fade = 1;
    /// <summary>
    /// Last game_state handled by the EndGameFader branch; starting at -1 makes the first Update
    /// count as a change unless game_state is also -1.
    /// </summary>
    private int zalgstate = -1;
    /// <summary>
    /// Image colour captured in Start; states 3 and 4 restore it after state 6 has painted the
    /// image black.
    /// </summary>
    private Color zalc;
    /// <summary>
    /// Last stop_rotation value applied, so the image and focuslost are toggled only when it
    /// changes.
    /// </summary>
    private bool zalstop;
    private Color col;
    /// <summary>
    /// Last nsec value at which the table was rebuilt, so each listed second triggers one rebuild
    /// even though Update runs many frames per second.
    /// </summary>
    private byte zalnsec;
    /// <summary>
    /// col and zalc both copy the Image colour; with startfade only col and the image get alpha 1,
    /// so zalc keeps the original alpha.
    /// </summary>
    private void Start()
    {
        if (EndGameFader)
        {
            fwx = GetComponents<AudioSource>()[0];
        }
        col = GetComponent<Image>().color;
        zalc = GetComponent<Image>().color;
        if (startfade)
        {
            col.a = 1;
            GetComponent<Image>().color = col;
        }
    }

    private IEnumerator UndoRewards3()
    {
        yield return new WaitForSeconds(6);
        reward3.SetActive(false);
    }
    /// <summary>
    /// Reward for the winning team, shown two seconds into state 7, between Rewards at one second
    /// and Rewards2 at three; UndoRewards3 hides it six seconds later.
    /// </summary>
    private IEnumerator Rewards3()
    {
        // Read before the wait; unboxing to byte requires the Team custom property to be stored as
        // a byte, otherwise the cast throws.
        byte mteam = (byte)PhotonNetwork.player.customProperties["Team"];
        yield return new WaitForSeconds(2);
        Debug.Log("my team:" + mteam + "  winteam:" + Main_menu.winTeam);
        // Players on other teams get nothing from this coroutine: no panel, sound or loot point.
        if (mteam == Main_menu.winTeam)
        {
            if (Main_menu.Setting_sounds)
            {
                fwx.Play();
            }
            fireworks3.SetActive(true);
            reward3.SetActive(true);
            reward3.transform.Find("Text").GetComponent<Text>().text = Main_menu.PD.GetText(442);
            reward3.transform.Find("TextReward").GetComponent<Text>().text = "+1 " + Main_menu.PD.GetText(422) + ".";
            int expa = 1;
            Main_menu.p_lootpoints += expa;
            // Entries in Main.addtext are separated by '|', so a separator is added only when text
            // is already there.
            if (!(Main.addtext == string.Empty))
            {
                Main.addtext += "|";
            }
            Main.addtext += "<color=#AAAAFFFF>" + Main_menu.PD.GetText(334) + " " + expa + " " + Main_menu.PD.GetText(422) + ".</color>";
            StartCoroutine(UndoRewards3());
        }
    }

    private IEnumerator UndoRewards2()
    {
        yield return new WaitForSeconds(5);
        reward2.SetActive(false);
    }
    /// <summary>
    /// Same grant pattern as Rewards, driven by bestasist after three seconds; the panel is hidden
    /// five seconds after it appears.
    /// </summary>
    private IEnumerator Rewards2()
    {
        yield return new WaitForSeconds(3);
        if (Main_menu.bestasist)
        {
            // Clearing the flag first means one flag setting yields one grant, even if the
            // coroutine were started again.
            Main_menu.bestasist = false;

            if (Main_menu.Setting_sounds)
            {
                fwx.Play();
            }
            fireworks2.SetActive(true);
            reward2.SetActive(true);
            reward2.transform.Find("Text").GetComponent<Text>().text = Main_menu.PD.GetText(245);
            reward2.transform.Find("TextReward").GetComponent<Text>().text = "+1 " + Main_menu.PD.GetText(422) + ".";
            int expa = 1;
            Main_menu.p_lootpoints += expa;
            if (!(Main.addtext == string.Empty))
            {
                Main.addtext += "|";
            }
            Main.addtext += "<color=#AAAAFFFF>" + Main_menu.PD.GetText(334) + " " + expa + " " + Main_menu.PD.GetText(422) + ".</color>";
            StartCoroutine(UndoRewards2());
        }
    }

    private IEnumerator UndoRewards()
    {
        yield return new WaitForSeconds(5);
        reward.SetActive(false);
    }
    /// <summary>
    /// Entering state 7 clears bestplayer before starting this, so the panel shows only if the flag
    /// is true again when the one-second wait ends.
    /// </summary>
    private IEnumerator Rewards()
    {
        yield return new WaitForSeconds(1);
        if (Main_menu.bestplayer)
        {
            Main_menu.bestplayer = false;

            if (Main_menu.Setting_sounds)
            {
                fwx.Play();
            }
            fireworks.SetActive(true);
            reward.SetActive(true);
            reward.transform.Find("Text").GetComponent<Text>().text = Main_menu.PD.GetText(244);
            reward.transform.Find("TextReward").GetComponent<Text>().text = "+1 " + Main_menu.PD.GetText(422) + ".";
            int expa = 1;
            Main_menu.p_lootpoints += expa;
            if (!(Main.addtext == string.Empty))
            {
                Main.addtext += "|";                
            }
            Main.addtext += "<color=#AAAAFFFF>" + Main_menu.PD.GetText(334) + " " + expa + " " + Main_menu.PD.GetText(422) + ".</color>";
            StartCoroutine(UndoRewards());
        }
    }

    private void Update()
    {
        // This runs for every instance, before the EndGameFader branch returns, and acts only
        // during game_state 2.
        if (Main_menu.stop_rotation != zalstop && Main_menu.game_state == 2)
        {
            zalstop = Main_menu.stop_rotation;
            GetComponent<Image>().enabled = Main_menu.stop_rotation;
            focuslost.SetActive(Main_menu.stop_rotation);
        }

        if (EndGameFader)
        {
            if (Main_menu.game_state == 7)
            {
                // From nsec 14 downward the select widgets stay hidden, while the table refreshes
                // below continue.
                if (Main_menu.nsec <= 14)
                {
                    selectpasik.SetActive(false);
                    selecttext.SetActive(false);
                }
                
                // Every third second from 23 down to 5 the visible table is rebuilt; for example
                // at nsec 20 zalnsec becomes 20, and later frames still at 20 skip the rebuild.
                if (Main_menu.nsec == 23 || Main_menu.nsec == 20 || Main_menu.nsec == 17 || Main_menu.nsec == 14 || Main_menu.nsec == 11 || Main_menu.nsec == 8 || Main_menu.nsec == 5)
                {
                    if (zalnsec != Main_menu.nsec)
                    {
                        zalnsec = Main_menu.nsec;
                        if (!Main_menu.TeamBattle && PlayerTable.activeSelf)
                        {
                            GameObject.Find("GameController").GetComponent<AddContent>().TableContent();
                        }
                        if (Main_menu.TeamBattle && PlayerTableTeam.activeSelf)
                        {
                            GameObject.Find("GameController").GetComponent<AddContent>().TableContentTeam();
                        }
                    }
                }
            }
            // Everything inside runs once per game_state change, not every frame.
            if (Main_menu.game_state != zalgstate)
            {
                zalgstate = Main_menu.game_state;
                if (Main_menu.game_state == 7)
                {
                    GetComponent<Image>().enabled = true;
                    if (!Main_menu.TeamBattle)
                    {
                        PlayerTable.SetActive(true);
                    }
                    if (Main_menu.TeamBattle)
                    {
                        PlayerTableTeam.SetActive(true);
                    }
                    
                    
                    selectpasik.SetActive(true);
                    selecttext.SetActive(true);
                    waittext.SetActive(true);
                    waitpasik.SetActive(true);
                    // The map selector is not shown in training.
                    if (!Main_menu.training) { mapselect.SetActive(true); }
                    Main_menu.bestplayer = false;
                    Main_menu.bestasist = false;
                    if (!Main_menu.TeamBattle)
                    {
                        GameObject.Find("GameController").GetComponent<AddContent>().TableContent();
                    }
                    if (Main_menu.TeamBattle)
                    {
                        GameObject.Find("GameController").GetComponent<AddContent>().TableContentTeam();
                    }
                    // The three coroutines run in parallel, so their waits stagger the panels at
                    // one, two and three seconds.
                    StartCoroutine(Rewards());
                    StartCoroutine(Rewards2());
                    if (Main_menu.TeamBattle)
                    {
                        StartCoroutine(Rewards3());
                    }
                }

                if (Main_menu.game_state == 2)
                {
                    GetComponent<Image>().enabled = false;
                    if (!Main_menu.TeamBattle)
                    {
                        PlayerTable.SetActive(false);
                    }
                    if (Main_menu.TeamBattle)
                    {
                        PlayerTableTeam.SetActive(false);
                    }
                    waittext.SetActive(false);
                    waitpasik.SetActive(false);
                    mapselect.SetActive(false);
                    selectpasik.SetActive(false);
                    selecttext.SetActive(false);
                }

                // State 6 paints the overlay black; states 3 and 4 put back the colour saved in
                // zalc.
                if (Main_menu.game_state == 6)
                {
                    GetComponent<Image>().enabled = true;
                    GetComponent<Image>().color = Color.black;
                }
                if (Main_menu.game_state == 3 || Main_menu.game_state == 4)
                {
                    if (!Main_menu.TeamBattle)
                    {
                        PlayerTable.SetActive(false);
                    }
                    if (Main_menu.TeamBattle)
                    {
                        PlayerTableTeam.SetActive(false);
                    }
                    GetComponent<Image>().enabled = true;
                    GetComponent<Image>().color = zalc;
                    waitpasik.SetActive(true);
                    waittext.SetActive(true);
                    mapselect.SetActive(false);
                    selectpasik.SetActive(false);
                    selecttext.SetActive(false);
                }
            }
            // End-game instances stop here, so the multakfader paths never run for them.
            return;
        }

        // Fades in at 0.5 per second (two seconds from 0 to 1) and fades out at 2 per second (half
        // a second); at 60 fps a fade-in step is about 0.0083 alpha per frame.
        if (multakfader)
        {
            if (Main_menu.multakfade && fade < 1)
            {
                fade += 0.5f * Time.deltaTime;
                if (fade > 1)
                {
                    fade = 1;
                }
                col.a = fade;
                GetComponent<Image>().color = col;
                // raycastTarget is set only while fading, so the overlay keeps blocking clicks
                // after reaching opaque and lets them through after reaching clear.
                GetComponent<Image>().raycastTarget = true;
            }
            if (!Main_menu.multakfade && fade > 0)
            {
                fade -= 2 * Time.deltaTime;
                if (fade < 0)
                {
                    fade = 0;
                }
                col.a = fade;
                GetComponent<Image>().color = col;
                GetComponent<Image>().raycastTarget = false;
            }
        }
        // Jumps straight to opaque once when multakfade turns true, with isfade preventing a
        // repeat, then fades out at 2 per second once multakfade is false.
        if (multakfader2)
        {
            if (Main_menu.multakfade && !isfade)
            {
                isfade = true;
                fade = 1;
                col.a = fade;
                GetComponent<Image>().color = col;
            }
            if (!Main_menu.multakfade && fade > 0)
            {
                isfade = false;
                fade -= 2 * Time.deltaTime;
                if (fade < 0)
                {
                    fade = 0;
                    // Once inactive, this object's Update no longer runs, so it cannot reactivate
                    // itself.
                    gameObject.SetActive(false);
                }
                col.a = fade;
                GetComponent<Image>().color = col;
            }
        }
    }
}
