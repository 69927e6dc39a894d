/*
 * Either slides a button between its start and a placeholder position, or pulses the alpha of its
 * Text or Image. With movebutton set, moveButton picks a direction and Update interpolates the
 * position, opening or closing window 5 through its WinManager. Otherwise Update pulses every
 * frame, but only for flagged player names when name is set and only for unread messages when
 * posta is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectButtonBlik : MonoBehaviour 
{
	private Image img;
    private Text txt;

    private Color zc;
    public bool btxt;
    public bool name;
    bool badname;
    string zalnamem = "";
    public bool posta;

    public bool movebutton;

    public GameObject placeholder;
    Vector3 endpos;
    Vector3 startpos;

    private int moving;
    private int zalmoving =0;
    float fl = 0;

    /// <summary>
    /// moving is 0 when idle, 1 while sliding out and 2 while sliding back, and zalmoving is 1
    /// while the button is out. kam 1 toggles out or back, opening or closing window 5, while kam 2
    /// only slides back; calls made during a slide are ignored.
    /// </summary>
    public void moveButton(int kam)
    {

        if (moving == 0)
        {
            if (zalmoving == 0)
            {
                // Captured only while the button is in, so the return target is where the slide
                // began.
                startpos = transform.position;
            }
            
            if (kam == 1 && zalmoving == 0)
            {
                fl = 0;
                moving = kam;
                zalmoving = moving;

                if (!Main_menu.WinOpen[5])
                {
                    GameObject.Find("WinsManager_5").GetComponent<WinManager>().OpenWin();
                }
                
            }
            else if (kam == 1 && zalmoving == 1)
            {
                fl = 0;
                moving = 2;
                zalmoving = 0;
                GameObject.Find("WinsManager_5").GetComponent<WinManager>().CloseWin();
            }


            if (kam == 2 && zalmoving == 1)
            {
                fl = 0;
                moving = 2;
                zalmoving = 0;
            }

        }




    }
    
    void Start() 
	{

        if (movebutton)
        {
            startpos = transform.position;
            endpos = placeholder.transform.position;
            

        }
        else
        {
           
            if (Main_menu.p_namem.Contains("Rookie") || Main_menu.p_namem.Contains("Player") || Main_menu.p_namem.Contains("somebody") || Main_menu.p_namem.Contains("mobile"))
            {
                zalnamem = Main_menu.p_namem;
                badname = true;
            }

            if (btxt) { txt = GetComponent<Text>(); zc = txt.color; }
            if (!btxt) { img = GetComponent<Image>(); zc = img.color; }
        }

    }

	void Update() 
	{

        // If window 5 was closed some other way, the button slides back without calling CloseWin
        // again.
        if (!Main_menu.WinOpen[5] && zalmoving == 1)
        {
            moveButton(2); 
        }

        if (movebutton)
        {
            // fl grows by 4 per second, so each slide takes 0.25 seconds.
            if (moving != 0) fl += Time.deltaTime*4;
            if (moving == 1) transform.position = Vector3.Lerp(startpos, endpos, fl);
            if (moving == 2) transform.position = Vector3.Lerp(endpos, startpos, fl);
            if (fl >= 1) moving = 0;

        }
        else
        {
            if (zalnamem != Main_menu.p_namem)
            {
                if (Main_menu.p_namem.Contains("Rookie") || Main_menu.p_namem.Contains("Player") || Main_menu.p_namem.Contains("somebody") || Main_menu.p_namem.Contains("mobile"))
                {
                    zalnamem = Main_menu.p_namem;
                    badname = true;
                }
            }

            // A 1.5-second cosine cycle: at Time.time 0 the alpha is 1.25, and at 0.75 it is 0.25.
            float time = Time.time / 1.5f * 2 * Mathf.PI;
            float amplitude = Mathf.Cos(time) * 0.5F + 0.75F;
           

            if (name)
            {

                if (badname && btxt) txt.color = new Color(zc.r, zc.g, zc.b, amplitude);
                if (badname && !btxt) img.color = new Color(zc.r, zc.g, zc.b, amplitude);

            }
            else
            {
                if (btxt) txt.color = new Color(zc.r, zc.g, zc.b, amplitude);
                if (!btxt && !posta) img.color = new Color(zc.r, zc.g, zc.b, amplitude);
                if (posta && Main_menu.oldmessage != Main_menu.newmessage) img.color = new Color(zc.r, zc.g, zc.b, amplitude);
            }
        }

    }   
    
  
    
}
