/*
 * Fades a button in each time the object is enabled. Both images start transparent, and a
 * coroutine that restarts itself every 0.05 s lerps the button toward white until i reaches 0.5.
 * It then sets both images to full white.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AddButton : MonoBehaviour
{
    public GameObject buton;
    private float i;

    void OnEnable()
    {
        buton.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        GetComponent<RawImage>().color = new Color(0, 0, 0, 0);
        i = 0f;
        StartCoroutine(StartButton());
    }

    void Start()
    {
        buton.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        GetComponent<RawImage>().color = new Color(0, 0, 0, 0);
    }

    IEnumerator StartButton()
    {
        yield return new WaitForSeconds(0.05f);
        i += 0.05f;
        // The lerp factor i grows with each step, so every step closes a larger share of the
        // remaining gap.
        buton.GetComponent<Image>().color = Color.Lerp(buton.GetComponent<Image>().color, new Color(1, 1, 1, 1), i);
        if (i < 0.5f)
        {
            StartCoroutine(StartButton());
        }
        else
        {
            GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
            buton.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }
}
