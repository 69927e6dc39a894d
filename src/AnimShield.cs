/*
 * Shows a shield as a short pulse driven by the aktivate value, which other code sets. Value 1
 * fades the _TintColor alpha from 0 to 0.5 over 0.3 s (state 2), then back to 0 over 0.3 s (state
 * 3), then hides the renderer and returns to 0. Value 10 shows the shield at its original color
 * and leaves it in state 11, which no branch handles. While playing, the texture scrolls at
 * uvAnimationRate.
 */
using UnityEngine;

public class AnimShield : MonoBehaviour
{
    public bool loopAnim;
    private bool playAnim;
    private Vector2 offset;
    private Color col;
    public int aktivate;
    private float stimer;
    private Color ncol;
    private Renderer ren;
    public Vector2 uvAnimationRate = new Vector2(0.1f, 0.0f);
    private Vector2 uvOffset = Vector2.up;

    void Start()
    {
        ren = GetComponent<Renderer>();
        // Starts hidden with zero alpha; col keeps the material's original tint for later pulses.
        ren.enabled = false;
        col = ren.material.GetColor("_TintColor");
        Color newc = col;
        newc.a = 0.0f;
        ren.material.SetColor("_TintColor", newc);
    }

    public void StopAnim()
    {
            playAnim = false;
    }

    public void StartAnim()
    {
        if (!playAnim)
        {    
            playAnim = true;
        }
    }

    void Update()
    {

        if (playAnim)
        {
            uvOffset += (uvAnimationRate * Time.deltaTime);
            if (ren.enabled)
            {
                ren.material.SetTextureOffset("_MainTex", uvOffset);
            }
        }


 

if (aktivate == 1)
        {
            stimer = Time.time;
            aktivate = 2;
            ncol = col;
            ren.enabled = true;
            StartAnim();
        }


        if (aktivate ==2)
        {
            // Normalised time of the current 0.3 s phase. Example: 0.15 s into state 2 gives nt
            // 0.5 and alpha 0.25.
            float nt = (Time.time - stimer) / 0.3f;
            ncol.a = Mathf.Lerp(0.0f,0.5f, nt);
            if (nt >= 1)
            {
                ncol.a = 0.5f;
                aktivate = 3;
                stimer = Time.time;
            }
            ren.material.SetColor("_TintColor", ncol);

        }

        if (aktivate == 3)
        {
            float nt = (Time.time - stimer) / 0.3f;
            ncol.a = Mathf.Lerp(0.5f, 0.0f, nt);
            if (nt >= 1)
            {
                ncol.a = 0.0f;
                aktivate = 0;
                ren.enabled = false;
                StopAnim();
            }
            ren.material.SetColor("_TintColor", ncol);

        }

        if (aktivate == 10)
        {
            stimer = Time.time;
            aktivate = 11;
            ncol = col;
            ren.material.SetColor("_TintColor", ncol);
            ren.enabled = true;
            StartAnim();
        }


    }


}
