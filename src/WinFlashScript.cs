/*
 * Each time the object is enabled, shows the flash image at full alpha and fades it at 2 alpha per
 * second, so the fade lasts 0.5 s and the flash is then deactivated once.
 */
using UnityEngine;
using UnityEngine.UI;
public class WinFlashScript : MonoBehaviour
{
    public GameObject flash;
    private Image img;
    private float f;
    private bool st;
    private void OnEnable()
    {
        this.flash.SetActive(true);
        this.img = this.flash.GetComponent<Image>();
        this.f = 1f;
        this.st = false;
    }
    private void Update()
    {
        this.f -= 2f * Time.deltaTime;
        if (this.f > 0f)
        {
            Color color = this.img.color;
            color.a = this.f;
            this.img.color = color;
        }
        else
            if (!this.st)
            {
                this.st = true;
                this.flash.SetActive(false);
            }
    }
}
