/*
 * Raises the inspector-assignable OnPress event the moment a pointer goes down on this object,
 * without waiting for release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PressHandler : MonoBehaviour, IPointerDownHandler
{
    [System.Serializable]
    public class ButtonPressEvent : UnityEngine.Events.UnityEvent {
    }
    public PressHandler.ButtonPressEvent OnPress = new PressHandler.ButtonPressEvent();

    public void OnPointerDown(PointerEventData eventData)
    {
        OnPress.Invoke();
    }
}
