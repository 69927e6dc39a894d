/*
 * Grants achievements from the player statistics in Main_menu, shows each one as a popup, and
 * plays the daily experience reward. Three seconds after Start it checks every threshold.
 * GetAchiev marks an achievement as done only once and queues its popup, spacing popups 2.5
 * seconds apart through tim, which Update counts back down. Update also watches the
 * Main_menu.dailyexp flag and starts the reward and hide coroutines. AchievState gives a progress
 * value for each achievement, built from the same statistics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementController : MonoBehaviour
{
    public GameObject achiv;
    public GameObject parent;
    GameObject achivinst;
    AudioSource audioAch;
    AudioSource fwx;
    public GameObject dailyexp;
    public GameObject fireworks;
    public Text dailytext;
    public bool daily;
    /// <summary>
    /// Extra delay in seconds for the next queued popup; it rises by 2.5 with each grant and falls
    /// in real time in Update.
    /// </summary>
    float tim = 0f;

    void Start()
    {
        AudioSource[] audios = GetComponents<AudioSource>();
        // Needs at least two AudioSources on the object: index 1 is the achievement sound, and
        // index 2 is read only when daily is set.
        audioAch = audios[1];
        if (daily)
            fwx = audios[2];
        StartCoroutine(AchievControlAtStart());
    }

    IEnumerator UndoDailyExp()
    {
        yield return new WaitForSeconds(3f);
        dailyexp.SetActive(false);
    }

    IEnumerator DailyExp()
    {
        dailytext.text = (25 * (Main_menu.p_levelm + 1)) + " " + Main_menu.PD.GetText(246) + " &  + " + Main_menu.PD.Currency(15 * (Main_menu.p_levelm + 1));
        yield return new WaitForSeconds(1f);
        // The reward scales with p_levelm + 1. At p_levelm 2 this adds 75 to p_expm_buffer and 45
        // to zalmoney, one second after the text is set.
        Main_menu.p_expm_buffer += 25 * (Main_menu.p_levelm + 1);
        Main_menu.zalmoney += 15 * (Main_menu.p_levelm + 1);
        // Saves Main_menu.newStringDate under PlayDateNew only after the reward has been added.
        Main_menu.SaveString("PlayDateNew", Main_menu.newStringDate, true);
    }

    IEnumerator AchievControlAtStart()
    {
        yield return new WaitForSeconds(3f);
        Achievements();
    }

    /// <summary>
    /// Waits pause seconds, then creates the popup under parent as its last sibling so it draws on
    /// top. It fills the popup from row num of Main_menu.achievs, where columns 0 and 1 are text
    /// ids and column 2 is shown as it is.
    /// </summary>
    IEnumerator AchievBuffer(int num, float pause)
    {
        yield return new WaitForSeconds(pause);
        Debug.Log("Achiev >" + Main_menu.PD.GetText(Main_menu.achievs[num, 0], false));
		
		achivinst = (GameObject)Instantiate(achiv, new Vector3(0,-100,0), Quaternion.identity);
		achivinst.transform.SetParent(parent.transform, false);
		achivinst.transform.SetAsLastSibling();
		
		
        achivinst.transform.Find("Name").GetComponent<Text>().text = Main_menu.PD.GetText(Main_menu.achievs[num, 0], false);
        achivinst.transform.Find("Description").GetComponent<Text>().text = Main_menu.PD.GetText(Main_menu.achievs[num, 1], false);
        achivinst.transform.Find("Value").GetComponent<Text>().text = "" + Main_menu.achievs[num, 2];
        if (Main_menu.Setting_sounds)
            audioAch.Play();
        // Only in game_state 2 is an extra AI line posted through Main.addtext.
        if (Main_menu.game_state == 2)
        {
            Main.addtext = "AI: " + Main_menu.PD.GetText(277, false);
        }
    }

    /// <summary>
    /// An achievement that is already done adds no popup and no delay. Example: three grants in one
    /// frame with tim at 0 show their popups at 0.1, 2.6 and 5.1 seconds.
    /// </summary>
    public void GetAchiev(int num)
    {
        if (Main_menu.achievs_done[num] == false)
        {
            Main_menu.achievs_done[num] = true;
            StartCoroutine(AchievBuffer(num, 0.1f + tim));
            tim += 2.5f;
        }
    }
	
	/// <summary>
	/// Returns progress scaled to the matching threshold in Achievements, for example 0.1 per kill
	/// for the 10-kill one, so 5 kills give 0.5. Numbers with no case, such as 3, return 0, and
	/// values above 1 are not clamped.
	/// </summary>
	public static float AchievState(int num){
		float res = 0;
		if(num == 0){res = 0.1f*Main_menu.STAT_Kills;}
		if(num == 1){res = 0.1f*Main_menu.STAT_Asists;}
		if(num == 2){res = 0.1f*Main_menu.STAT_BonusGrab;}
		if(num == 4){res = 0.1f*Main_menu.STAT_RocketLaunch;}
		if(num == 5){res = 1.0f*Main_menu.STAT_CrashDeath;}
		if(num == 6){res = 0.02f*Main_menu.STAT_Kills;}
		if(num == 7){res = 0.02f*Main_menu.STAT_Asists;}
		if(num == 8){res = 0.02f*Main_menu.STAT_CrashDeath;}
		if(num == 9){res = 0.01f*Main_menu.STAT_Kills;}
		if(num == 10){res = 0.005f*Main_menu.STAT_Kills;}
		if(num == 11){res = 0.02f*Main_menu.STAT_BonusGrab;}
		if(num == 12){res = 0.01f*Main_menu.STAT_Asists;}
		if(num == 13){res = 0.01f*Main_menu.STAT_BonusGrab;}
		if(num == 14){res = 0.1f*Main_menu.STAT_TurretsHacked;}
		if(num == 15){res = 1.0f*Main_menu.STAT_TurretsReHacked;}
		if(num == 16){res = 0.1f*Main_menu.STAT_TurretsKilled;}
		if(num == 17){res = 0.1f*Main_menu.STAT_TurretsHackedKilled;}
		if(num == 18){res = 1.0f*Main_menu.STAT_TurretsYourKilled;}
		if(num == 19){res = 0.1f*Main_menu.STAT_TurretsYourKilled;}
		if(num == 20){res = 0.1f*Main_menu.STAT_EnemyHacked;}
		if(num == 21){res = 0.1f*Main_menu.STAT_EnemyHackedKilled;}
		if(num == 22){res = 0.1f*Main_menu.STAT_YourTurretsKilled;}
		return res;
	}
    /// <summary>
    /// GetAchiev queues popups in call order, so the order of these checks sets the order in which
    /// popups appear.
    /// </summary>
    public void Achievements()
    {
        if (Main_menu.STAT_Kills >= 10) { GetAchiev(0); }
        if (Main_menu.STAT_Asists >= 10) { GetAchiev(1); }
        if (Main_menu.STAT_RocketLaunch >= 10) { GetAchiev(4); }
        if (Main_menu.STAT_BonusGrab >= 10) { GetAchiev(2); }
        if (Main_menu.STAT_CrashDeath >= 1) { GetAchiev(5); }
        if (Main_menu.STAT_Kills >= 50) { GetAchiev(6); }
        if (Main_menu.STAT_Asists >= 50) { GetAchiev(7); }
        if (Main_menu.STAT_CrashDeath >= 50) { GetAchiev(8); }
        if (Main_menu.STAT_Kills >= 100) { GetAchiev(9); }
        if (Main_menu.STAT_Kills >= 200) { GetAchiev(10); }
        if (Main_menu.STAT_BonusGrab >= 50) { GetAchiev(11); }
        if (Main_menu.STAT_Asists >= 100) { GetAchiev(12); }
        if (Main_menu.STAT_BonusGrab >= 100) { GetAchiev(13); }
        if (Main_menu.STAT_TurretsHacked >= 10) { GetAchiev(14); }
        if (Main_menu.STAT_TurretsReHacked >= 1) { GetAchiev(15); }
        if (Main_menu.STAT_TurretsKilled >= 10) { GetAchiev(16); }
        if (Main_menu.STAT_TurretsHackedKilled >= 10) { GetAchiev(17); }
        if (Main_menu.STAT_TurretsYourKilled >= 1) { GetAchiev(18); }
        if (Main_menu.STAT_TurretsYourKilled >= 10) { GetAchiev(19); }
        if (Main_menu.STAT_EnemyHacked >= 10) { GetAchiev(20); }
        if (Main_menu.STAT_EnemyHackedKilled >= 10) { GetAchiev(21); }
        if (Main_menu.STAT_YourTurretsKilled >= 10) { GetAchiev(22); }
    }

    void Update()
    {
        // Counts the backlog down and stops at 0, so a grant made long after the last one waits
        // only the 0.1 s base delay.
        if (tim > 0f)
        {
            tim -= 1f * Time.deltaTime;
            if (tim < 0f)
                tim = 0f;
        }
        // Clearing the flag first makes the reward run once each time the flag is set. The panel
        // hides after 3 s, two seconds after the reward lands.
        if (Main_menu.dailyexp)
        {
            Main_menu.dailyexp = false;
            dailyexp.SetActive(true);
            fireworks.SetActive(true);
            if (Main_menu.Setting_sounds)
                fwx.Play();
            StartCoroutine(DailyExp());
            StartCoroutine(UndoDailyExp());
        }
    }
}
