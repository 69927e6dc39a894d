// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): components
// keep the values the scripts set; Button, Toggle and the handler interfaces are called by the host
// or a test as a click, drag or drop would; EventSystem keeps the selected object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class BaseEventData
	{
		public BaseEventData (EventSystem eventSystem) { }

	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData (EventSystem eventSystem) : base (eventSystem) { }

		public Vector2 position;
		public Vector2 delta;
		public int pointerId = -1;
		public Camera pressEventCamera;
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick (PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter (PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit (PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag (PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop (PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect (BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect (BaseEventData eventData); }

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		GameObject selected;

		public bool alreadySelecting { get; private set; }

		/// <summary>Host: the object under the pointer, for IsPointerOverGameObject.</summary>
		public GameObject pointerOver;

		public GameObject currentSelectedGameObject { get { return selected; } }

		void OnEnable () { current = this; }

		public void SetSelectedGameObject (GameObject selection, BaseEventData pointer) { SetSelectedGameObject (selection); }

		public void SetSelectedGameObject (GameObject selection)
		{
			// A nested call while selecting is ignored silently in this stub, where Unity logs an
			// error.
			if (alreadySelecting || selection == selected) return;
			alreadySelecting = true;
			BaseEventData data = new BaseEventData (this);
			if (selected != null)
				foreach (IDeselectHandler h in selected.GetComponents<IDeselectHandler> ()) h.OnDeselect (data);
			selected = selection;
			if (selected != null)
				foreach (ISelectHandler h in selected.GetComponents<ISelectHandler> ()) h.OnSelect (data);
			alreadySelecting = false;
		}

		public bool IsPointerOverGameObject () { return pointerOver != null; }

		/// <summary>
		/// The pointer id is ignored here, while Unity checks that particular pointer.
		/// </summary>
		public bool IsPointerOverGameObject (int pointerId) { return pointerOver != null; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = string.Empty;
		public int fontSize = 14;

		string[] Lines { get { return System.Text.RegularExpressions.Regex.Replace (text ?? string.Empty, "<[^>]*>", string.Empty).Split ('\n'); } }

		/// <summary>A plain estimate: half the font size a character, no font metrics.</summary>
		public float preferredWidth { get { return Lines.Max (l => l.Length) * fontSize * 0.5f; } }

		public float preferredHeight { get { return Lines.Length * fontSize * 1.2f; } }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		public Sprite sprite;
		public float fillAmount = 1f;
		public Type type;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect (0f, 0f, 1f, 1f);
	}

	public struct ColorBlock
	{
		public Color normalColor, pressedColor;
	}

	public struct SpriteState
	{
		public Sprite pressedSprite;
	}

	public class Selectable : UIBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		public bool interactable = true;
		public Graphic targetGraphic;
		public Transition transition = Transition.ColorTint;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, pressedColor = Color.gray };
		public SpriteState spriteState;

		protected virtual void Awake () { }

		internal static readonly List<Selectable> all = new List<Selectable> ();

		public Image image { get { return targetGraphic as Image ?? GetComponent<Image> (); } set { targetGraphic = value; } }

		protected virtual void OnEnable () { all.Add (this); }

		protected virtual void OnDisable () { all.Remove (this); }

		public virtual void Select () { EventSystem.current?.SetSelectedGameObject (gameObject); }

		Selectable Nearest (float sign)
		{
			Vector3 p = transform.position;
			return all.Where (s => s != this && s && s.interactable && s.gameObject.activeInHierarchy && (s.transform.position.y - p.y) * sign > 0f)
				.OrderBy (s => Vector3.Distance (s.transform.position, p)).FirstOrDefault ();
		}

		/// <summary>
		/// Takes the nearest interactable, active selectable strictly above by distance alone.
		/// Unity follows the navigation settings and also weighs the direction.
		/// </summary>
		public Selectable FindSelectableOnUp () { return Nearest (1f); }

		public Selectable FindSelectableOnDown () { return Nearest (-1f); }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public void OnPointerClick (PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled) onClick.Invoke ();
		}
	}

	public class ToggleGroup : UIBehaviour
	{
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent ();
		public ToggleGroup group;
		bool on;

		public bool isOn {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (on && group != null)
					foreach (Toggle t in group.transform.GetComponentsInChildren<Toggle> (true).Concat (FindObjectsOfType<Toggle> ()).Distinct ())
						if (t != this && t.group == group) t.isOn = false;
				onValueChanged.Invoke (on);
			}
		}

		public void OnPointerClick (PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled) isOn = !isOn;
		}
	}

	public class InputField : Selectable, IPointerClickHandler
	{
		public void OnPointerClick (PointerEventData eventData)
		{
			Select ();
			ActivateInputField ();
		}

		public class SubmitEvent : UnityEvent<string> { }

		public string text = string.Empty;
		public bool isFocused;
		public SubmitEvent onEndEdit = new SubmitEvent ();

		public void ActivateInputField () { isFocused = true; }
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		public MovementType movementType = MovementType.Elastic;

		public Vector2 normalizedPosition {
			get { return new Vector2 (horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
		}

		/// <summary>
		/// These drag handlers do nothing, and the positions are only stored. In Unity, dragging
		/// and setting the normalized position move the content.
		/// </summary>
		public virtual void OnBeginDrag (PointerEventData eventData) { }

		public virtual void OnDrag (PointerEventData eventData) { }

		public virtual void OnEndDrag (PointerEventData eventData) { }

		public RectTransform content;
		public float verticalNormalizedPosition = 1f;
		public float horizontalNormalizedPosition;
		public bool vertical = true, horizontal = true;
	}

	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 spacing;
	}
}

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>
		/// The camera is ignored, and the result is always true. Unity projects through the camera
		/// and returns false when the point misses the rectangle's plane.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = rect.InverseTransformPoint (screenPoint);
			return true;
		}
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		public bool blocksRaycasts = true;
	}
}
