/*
 * Extends ScrollRect with mouse-wheel scrolling applied in Update and with a method that keeps a
 * selected child in view. Wheel input is used while the pointer is over the rect or the rect is
 * selected, and never when Main_menu.isJoy is set. The resulting speed decays every frame.
 * UpdateScrollToSelected moves a stored row offset, nv, by one row height and turns it into
 * verticalNormalizedPosition.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MoveScrollRect : ScrollRect, IPointerClickHandler, ISelectHandler, IPointerEnterHandler, IPointerExitHandler, IDeselectHandler
{
    /// <summary>
    /// Stopscroll is false while the pointer is inside, and Stopscroll2 is false while the rect is
    /// selected; either one enables the wheel.
    /// </summary>
    private bool Stopscroll=true;
    private bool Stopscroll2=true;

	/// <summary>
	/// Scales speed into position and also serves as the decay factor, so speed keeps 90% each
	/// frame (1, 0.9, 0.81).
	/// </summary>
	private const float speedMultiplier = 0.1f;
    public float scrollSpeed = 10f;
	public float xSpeed;
	public float ySpeed;

	private float hPos;
	private float vPos;
	
	private Button but;

	private RectTransform m_RectTransform;
	private RectTransform m_ContentRectTransform;
	private RectTransform m_SelectedRectTransform;
	private float m_SelectedRectHeight;
	private float m_ContentRectHeight;
	private float spacey; // spacing in Vertical Layout Group
	private float nv;

	private GameObject zalselected;

	public void UpdateScrollToSelected(GameObject selected)
	{
		// Only direct children of content are handled, and nothing changes when the same object is
		// passed again, so nv moves at most once per new selection.
		m_ContentRectTransform = content; // scrollrect content

		// if the selected object is not in this layout group do not scroll
		
		if(selected.transform.parent != m_ContentRectTransform.transform){
			return;
		}

		if (selected != zalselected) {
			zalselected = selected; 
			// get ScrollRect's RectTransform
			m_RectTransform = GetComponent<RectTransform> ();
			// Content must have a GridLayoutGroup, and each row height includes its y spacing.
			spacey = content.GetComponent<GridLayoutGroup> ().spacing.y; 
			m_SelectedRectTransform = selected.GetComponent<RectTransform> ();
			m_SelectedRectHeight = m_SelectedRectTransform.rect.height + spacey;


			m_ContentRectHeight = m_ContentRectTransform.rect.height + spacey; 

	
			// how much can we scroll
			float scrollDistance = m_ContentRectHeight - m_RectTransform.rect.height;
			// Converts pixels to normalized units. For example, content 590 plus spacing 10 gives
			// 600; with a viewport of 400, scrollDistance is 200 and ratio is 0.005.
			float ratio = 1.0f / scrollDistance;

			// how far has been scrolled from the beginning
			float scrolledDistance = m_ContentRectTransform.localPosition.y - Mathf.Abs (m_SelectedRectTransform.localPosition.y);

			// calculate how much bigger the scrollRect is from the scrolled item
			scrolledDistance = Mathf.Abs (scrolledDistance) + m_SelectedRectHeight;

			// if object is the first, than nothing should be visible
			float diff = Mathf.Abs (m_SelectedRectTransform.localPosition.y) - m_ContentRectTransform.localPosition.y;
			// nv keeps its value between calls. An item above the content's offset moves it back
			// one row, and an item whose bottom lies past the viewport moves it forward one row.
			if (diff < 0) {
				nv -= m_SelectedRectHeight;
			}

			// if we cannot see the object
			if (m_RectTransform.rect.height < scrolledDistance) {
				nv += m_SelectedRectHeight;
			}

			// ScrollRect treats 1 as the top, so nv 0 shows the top. Continuing the example, nv 50
			// gives 1 - 0.005*50 = 0.75.
			float value = nv == 0 ? 1.0f : 1.0f - ratio * nv;

			// apply
			value = Mathf.Clamp (value, 0, 1);
			verticalNormalizedPosition = value; // update scroll

		}
		
	}


    public void OnSelect(BaseEventData eventData)
    {
         Stopscroll2 = false;
    }

    public void OnDeselect(BaseEventData eventData)
    {
         Stopscroll2 = true;
    }

	void Update ()
    {
        if (Main_menu.isJoy == true) { return; }
         
        if (Stopscroll == false || Stopscroll2==false)
		{ 
			// ySpeed is replaced only on frames with wheel input and decays on the others. For
			// example, axis 0.1 at 60 fps gives about 0.0133, which is 0.00133 of position per
			// frame.
			if (Input.GetAxis ("Mouse ScrollWheel") != 0)
			{
				ySpeed = Input.GetAxis ("Mouse ScrollWheel") * Time.deltaTime * 8.0f; }
            
			hPos = horizontalNormalizedPosition + xSpeed * speedMultiplier;
			vPos = verticalNormalizedPosition + ySpeed * speedMultiplier;
			
			xSpeed = Mathf.Lerp (xSpeed, 0.0f, speedMultiplier);
			ySpeed = Mathf.Lerp (ySpeed, 0.0f, speedMultiplier);

			// Elastic and Unrestricted modes let the position leave the 0 to 1 range.
			if (movementType == MovementType.Clamped)
            {
           		hPos = Mathf.Clamp01 (hPos);
            	vPos = Mathf.Clamp01 (vPos); }

			normalizedPosition = new Vector2 (hPos, vPos);
		}
        
	}
	
   
	/// <summary>
	/// Selecting the rect keeps the wheel active through OnSelect after the pointer leaves. With
	/// isJoy set, drags do not reach the base ScrollRect.
	/// </summary>
	public void OnPointerClick(PointerEventData e)
	{
                if (Main_menu.isJoy == false) {
                        EventSystem.current.SetSelectedGameObject (gameObject);
                }

        }
       
   
	public override void OnBeginDrag(PointerEventData eventData)
	{
                if (Main_menu.isJoy == false) {
			EventSystem.current.SetSelectedGameObject (gameObject); 
			base.OnBeginDrag (eventData);
		}

        }


    public void OnPointerExit(PointerEventData eventData)
    {
        Stopscroll = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Stopscroll = false;
    }
}
