/*
 * A click hides the panel four ancestors up, stores jumpobj as the jump target, and starts
 * GoToOrbit navigation on the GameController object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GoToOrbitSelect : MonoBehaviour, IPointerClickHandler {

    public GameObject jumpobj=null;

    public void OnPointerClick(PointerEventData eventData)
    {
        transform.parent.parent.parent.parent.gameObject.SetActive(false);
        //spustím navigáciu

        Main.jump_object = jumpobj;
        GameObject.Find("GameController").GetComponent<GoToOrbit>().Navigation();
    }
}
