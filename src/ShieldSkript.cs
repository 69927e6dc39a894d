/*
 * Shows a shield briefly through a state machine in aktivate: 1 enables the renderer and starts
 * AnimShield, 2 fades the _TintColor alpha in over half a second, 3 fades it out over another half
 * second, then it hides the renderer, stops the animation and returns to 0.
 */
using UnityEngine;
// Code for Enabling and Disableling Spaceship shield

public class ShieldSkript : MonoBehaviour
{
    Color col;
    /// <summary>
    /// 0 idle, 1 triggers the shield, 2 fading in, 3 fading out.
    /// </summary>
    public int aktivate;

    float stimer;
    Color ncol;

    // Disable shield on start

    void Start()
    {
        GetComponent<Renderer>().enabled = false;
        col = GetComponent<Renderer>().material.GetColor("_TintColor");
        Color startCol = col;
        startCol.a = 0.0f;
        GetComponent<Renderer>().material.SetColor("_TintColor", startCol);
    }

    void Update()
    {
        // Activate Shield-GameObject
        if(aktivate == 1)
        {
            stimer = Time.time;
            aktivate = 2;
            ncol = col;
            GetComponent<Renderer>().enabled = true;
            var AnimSh = GetComponent<AnimShield>();
            AnimSh.StartAnim();
        }
        // Fade in Shield
        if (aktivate == 2)
        {
            // Fraction of the 0.5-second fade, e.g. 0.25 s elapsed gives 0.5 and alpha 0.5.
            float timer = (Time.time - stimer) / 0.5f;
            ncol.a = Mathf.Lerp(0.0f, 1.0f, timer);
            if (timer >= 1.0f)
            {
                ncol.a = 1.0f;
                aktivate = 3;
                // Resetting the timer starts the fade-out in this same frame, because the state 3
                // check runs next.
                stimer = Time.time;
            }
            GetComponent<Renderer>().material.SetColor("_TintColor", ncol);
        }

        // Fade out shield
        if (aktivate == 3)
        {
            float timer = (Time.time - stimer) / 0.5f;
            ncol.a = Mathf.Lerp(1.0f, 0.0f, timer);
            if (timer >= 1.0f)
            {
                ncol.a = 0.0f;
                aktivate = 0;
                GetComponent<Renderer>().enabled = false;
                var AnimSh = GetComponent<AnimShield>();
                AnimSh.StopAnim();
            }
            GetComponent<Renderer>().material.SetColor("_TintColor", ncol);
        }
    }
}
