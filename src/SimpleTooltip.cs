using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// Simple tooltip.
/// </summary>
public class SimpleTooltip:MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDragHandler
{
	public GameObject Tooltip;
	public string tooltip_text;
	public bool its_rank;
	public bool unlock;
	public int UnlockAtRank;
	GameObject atacheditem;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// найдем нужный текст, если указали номер
		if (!unlock) {
			int number = 0;
			// A numeric tooltip_text is a text table index; any other text is shown as written.
			if (int.TryParse (tooltip_text, out number)) {
				tooltip_text = Main_menu.PD.GetText (number, false);
			}
		}

		// подсказка показывает надпись, что откроется с ранга
		if (unlock)
			tooltip_text = Main_menu.PD.GetText (236, false) + " " + UnlockAtRank.ToString ();

				// проверим, если ранг подошел, установим
		unlocker ();
	}

	/// <summary>
	/// Unlocks this instance.
	/// </summary>
	void unlocker ()
	{
		if (unlock) {
			// Once the player's rank reaches UnlockAtRank the lock overlay deletes itself; Update
			// checks again so it goes away as soon as the rank rises.
			if (UnlockAtRank <= Main_menu.p_levelm)
				DestroyObject (this.gameObject);
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		unlocker ();
	}
	
	/// <summary>
	/// Raises the pointer enter event.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnPointerEnter (PointerEventData eventData)
	{
		if (its_rank) {
			// Rank tooltips rebuild their text on each hover so the current rank shows.
			tooltip_text = Main_menu.PD.GetText (240) + " " + Main_menu.p_levelm;
		}
		atacheditem = null;
		atacheditem = (GameObject)Instantiate (Tooltip, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		if (atacheditem) {
			atacheditem.transform.SetParent (GameObject.FindGameObjectWithTag ("Canvas").transform, false);
		
			// преобразование позиции подсказки из мировых в локальные координаты.
			RectTransform canvas = GameObject.FindGameObjectWithTag ("Canvas").GetComponent<RectTransform> ();
			Vector2 movePos;
			Vector3 v3 = gameObject.transform.position;
			v3.x = v3.x; 
			// Lifts the tooltip by one sixteenth of the screen height above the element's
			// position.
			v3.y += Screen.height / 16f;
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle (canvas, v3, eventData.pressEventCamera, out movePos)) {
				atacheditem.transform.localPosition = new Vector3 (movePos.x, movePos.y);
			}
		
			atacheditem.transform.Find ("Basic2").GetComponent<Text> ().text = "" + tooltip_text;
			Vector2 newsize = atacheditem.GetComponent<RectTransform> ().sizeDelta;
			// Sizes the background to the text plus 20 px across and 10 px down.
			newsize.x = atacheditem.transform.Find ("Basic2").GetComponent<Text> ().preferredWidth + 20;
			newsize.y = atacheditem.transform.Find ("Basic2").GetComponent<Text> ().preferredHeight + 10;
			atacheditem.GetComponent<RectTransform> ().sizeDelta = newsize;
		}
	}
	
	/// <summary>
	/// Raises the drag event.
	/// </summary>
	/// <param name="data">Data.</param>
	public void OnDrag (PointerEventData data)
	{
	}
	
	/// <summary>
	/// Raises the pointer exit event.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnPointerExit (PointerEventData eventData)
	{
		// Removes only the tooltip made by the most recent pointer enter on this element.
		DestroyObject (atacheditem);
	}
	
	/// <summary>
	/// Clamps to window.
	/// </summary>
	/// <returns>The to window.</returns>
	/// <param name="data">Data.</param>
	private Vector2 ClampToWindow (PointerEventData data)
	{
		Vector2 rawPointerPosition = data.position;
		
		Vector3[] canvasCorners = new Vector3[4];
		RectTransform c = GameObject.FindGameObjectWithTag ("Canvas").GetComponent<RectTransform> ();
		c.GetWorldCorners (canvasCorners);
		
		// Corner 0 is bottom left and corner 2 is top right, so the point stays inside the canvas.
		float clampedX = Mathf.Clamp (rawPointerPosition.x, canvasCorners [0].x, canvasCorners [2].x);
		float clampedY = Mathf.Clamp (rawPointerPosition.y, canvasCorners [0].y, canvasCorners [2].y);
		
		Vector2 newPointerPosition = new Vector2 (clampedX, clampedY);
		return newPointerPosition;
	}
}
