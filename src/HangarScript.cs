/*
 * Runs the hangar screen each frame. It enables the three reward buttons by loot points, keeps a
 * joystick selection from being lost, plays the click sound requested through
 * Main_menu.ButtonClick, keeps menu music in step with the setting, and spawns a money pop-up when
 * Main_menu.zalmoney becomes nonzero. Saving writes both option sets and the local data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HangarScript : MonoBehaviour
{

    //Audio konf
    private AudioSource MusicMenu, BClick, MenuSlide;
    public GameObject cinkmoney;
    private GameObject atachcink;
    private AudioSource audiomoney;
    /// <summary>
    /// The two arrays are paired by index: button i needs RewardPointNeed[i] points, and indices 0
    /// to 2 are used.
    /// </summary>
    public GameObject[] RewardButtons;
    public int[] RewardPointNeed;

    private bool prepare = false;
    private GameObject zalgo;
    /// <summary>
    /// Starts at 0, so buttons keep their scene state until the loot points differ from 0.
    /// </summary>
    private int zalrp;
    // Use this for initialization
    void Start()
    {

        // Needs four AudioSources on this object in this order.
        AudioSource[] audios = GetComponents<AudioSource>();
        MusicMenu = audios[0];
        BClick = audios[1];
        audiomoney = audios[2];
        MenuSlide = audios[3];

        if (Main_menu.Setting_sounds == true)
        {
            MenuSlide.PlayDelayed(0.1f);
        }

        Main_menu.improvetarget = 0f;//cez toto znižujem rýchlosť pokroku v dizajne lodi
        Main_menu.ChangeSign = true;


        Cursor.visible = true;

    }

    void Update()
    {
        if (Main_menu.p_lootpoints != zalrp)
        {
            zalrp = Main_menu.p_lootpoints;
            // A button is enabled once points reach its need; for example, need 50 with 40 points
            // stays disabled.
            if (RewardPointNeed[0] > zalrp)
            {
                RewardButtons[0].GetComponent<Button>().interactable = false;
            }
            else
            {
                RewardButtons[0].GetComponent<Button>().interactable = true;
            }

            if (RewardPointNeed[1] > zalrp)
            {
                RewardButtons[1].GetComponent<Button>().interactable = false;
            }
            else
            {
                RewardButtons[1].GetComponent<Button>().interactable = true;
            }

            if (RewardPointNeed[2] > zalrp)
            {
                RewardButtons[2].GetComponent<Button>().interactable = false;
            }
            else
            {
                RewardButtons[2].GetComponent<Button>().interactable = true;
            }
        }


        //combinacia pre joystick
        if (Main_menu.isJoy)
        {
            // Remembers the last selection and restores it when nothing is selected, so joystick
            // navigation always has a focus.
            if (EventSystem.current.currentSelectedGameObject)
            {
                zalgo = EventSystem.current.currentSelectedGameObject;
            }
            if (!EventSystem.current.currentSelectedGameObject && zalgo)
            {
                EventSystem.current.SetSelectedGameObject(zalgo);
            }
        }

        // 1 plays at normal pitch and 2 lower. Other nonzero values keep the last pitch. Resetting
        // to 0 makes each request play once.
        if (Main_menu.Setting_sounds && Main_menu.ButtonClick != 0)
        {
            if (Main_menu.ButtonClick == 1) BClick.pitch = 1f;
            if (Main_menu.ButtonClick == 2) BClick.pitch = 0.7f;

            Main_menu.ButtonClick = 0;
            BClick.Play();
        }

        if (Main_menu.Setting_music == true)
        {
            if (MusicMenu.isPlaying == false) MusicMenu.Play();
        }
        else
        {
            if (MusicMenu.isPlaying)
            {
                MusicMenu.Stop();
            }
        }

        // The prepare latch allows one pop-up per nonzero period. zalmoney must return to 0 before
        // another can spawn.
        if (Main_menu.zalmoney==0 && prepare==true)
        {
            prepare = false;
        }

        if (Main_menu.zalmoney!=0 && prepare==false)
        {
            prepare = true;
            // The pop-up shows the amount formatted by PD.Currency, green for a gain and red for a
            // loss.
            atachcink = (GameObject)Instantiate(cinkmoney, new Vector3(0, 0, 0), Quaternion.identity);
            if (atachcink)
            {
                atachcink.GetComponent<Text>().text = Main_menu.PD.Currency(Main_menu.zalmoney);
                if (Main_menu.zalmoney>0)
                {
                    atachcink.GetComponent<Text>().color = Color.green;
                }else
                {
                    atachcink.GetComponent<Text>().color = Color.red;
                }
            }

            if (Main_menu.Setting_sounds == true)
            {
                audiomoney.Play();
            }

        }
    }

    /// <summary>
    /// Runs the same save sequence as the quit handler. Being static, it needs no hangar instance.
    /// </summary>
    public static void SaveData()
    {
        Debug.Log("Save savedata hangar");
        Main_menu.SaveOptions();
        Main_menu.SaveOptions2();
        Main_menu.SaveAllLocall();
    }

    void OnApplicationQuit()
    {
        Debug.Log("Save onaplicationQuit hangar");
        Main_menu.SaveOptions();
        Main_menu.SaveOptions2();
        Main_menu.SaveAllLocall();
    }
}//skript
