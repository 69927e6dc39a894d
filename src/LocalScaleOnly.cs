/*
 * Under any control type other than mouse, scales the object to Main_menu.WinScale at start. With
 * SetLastSibling set, it moves the object to the end of its siblings about once per second so it
 * draws above them. interval starts at 1, so the first frame already does this.
 */
using UnityEngine;

public class LocalScaleOnly : MonoBehaviour {

public bool SetLastSibling;
private float interval = 1;

	// Use this for initialization
	void Start () {
        if (Main_menu.typ_ovladania != (int)Main.Typ.Mys) {
            transform.localScale = new Vector3(Main_menu.WinScale, Main_menu.WinScale, 1f);
        }
    }
	
	// Update is called once per frame
	void Update () {
        interval += Time.deltaTime;
        if (SetLastSibling && interval > 1.0f ){
            interval = 0;
            GetComponent<RectTransform>().SetAsLastSibling();
        }
	}
}
