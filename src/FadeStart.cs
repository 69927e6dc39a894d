/*
 * On first start, shows two intro texts, fades them in over the first second, holds them until
 * nine seconds have passed, then fades them out over one second and hides them;
 * Main_menu.skip_intro ends this at once. Every frame it also shows rankblock while p_levelm is
 * below 1.
 */
using UnityEngine;
using UnityEngine.UI;



public class FadeStart : MonoBehaviour
{
    public GameObject text1;
    public GameObject text2;
    /// <summary>
    /// Assigned only when firststart is set; Update reads them only while startuj is true, which is
    /// set in the same branch.
    /// </summary>
    private Text t1;
    private Text t2;
    private bool sta;
    private float timesta;
    private bool startuj;
    public GameObject rankblock;

    private void Awake()
    {
        if (Main_menu.firststart)
        {
            startuj = true;
            text1.SetActive(true);
            t1 = text1.GetComponent<Text>();
            text2.SetActive(true);
            t2 = text2.GetComponent<Text>();
        }
        else
        {
            startuj = false;
        }
    }

    void Update()
    {
        if (Main_menu.p_levelm < 1) { rankblock.SetActive(true); } else { rankblock.SetActive(false); }

        if (startuj)
        {
            timesta += Time.deltaTime;
            // Color.Lerp clamps its factor to 0..1, so the fade-in finishes after one second and
            // the texts stay opaque until the nine-second mark.
            if (timesta > 9 && !sta)
            {
                timesta = 0;
                sta = true;
            }

            // timesta was reset when sta turned true, so the fade-out takes one second.
            if (timesta > 1 && sta)
            {
                timesta = 0;
                sta = false;
                text1.SetActive(false);
                text2.SetActive(false);
                startuj = false;
            }

            if (Main_menu.skip_intro)
            {
                timesta = 0;
                sta = false;
                text1.SetActive(false);
                text2.SetActive(false);
                startuj = false;
            }

            if (!sta)
            {
                t1.color = Color.Lerp(new Color(t1.color.r, t1.color.g, t1.color.b, 0), new Color(t1.color.r, t1.color.g, t1.color.b, 1), timesta);
                t2.color = Color.Lerp(new Color(t2.color.r, t2.color.g, t2.color.b, 0), new Color(t2.color.r, t2.color.g, t2.color.b, 1), timesta);
            }

            if (sta)
            {
                t1.color = Color.Lerp(new Color(t1.color.r, t1.color.g, t1.color.b, 1), new Color(t1.color.r, t1.color.g, t1.color.b, 0), timesta);
                t2.color = Color.Lerp(new Color(t2.color.r, t2.color.g, t2.color.b, 1), new Color(t2.color.r, t2.color.g, t2.color.b, 0), timesta);
            } 
        }
    }
}
