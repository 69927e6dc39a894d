/*
 * Sets Main.Kurzor_type to 0 while the pointer is over this UI element and to 1 when it leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NewCursor : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        Main.Kurzor_type = 0;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Main.Kurzor_type = 1;
    }
}
