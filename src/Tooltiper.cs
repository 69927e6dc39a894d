/*
 * Shows a tooltip while the pointer is over this UI element. Entering creates a copy of the
 * Tooltip prefab under the object tagged Canvas and fills its Name and Basic2 texts, and leaving
 * destroys that copy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Tooltiper : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
 public GameObject Tooltip;
 GameObject atacheditem;

    void Awake() 
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
   atacheditem = null;
   
   atacheditem = (GameObject)Instantiate(Tooltip, new Vector3(0,0,0), Quaternion.identity);
  
   if (atacheditem)
   {
   atacheditem.transform.SetParent (GameObject.FindGameObjectWithTag("Canvas").transform,false);
   
   		
   		RectTransform parentTransform = GameObject.FindGameObjectWithTag("Canvas").GetComponent<RectTransform>();
           Vector3[] worldCorners = new Vector3[4];
           GetComponent<RectTransform>().GetWorldCorners(worldCorners);            
           Vector2 localPosition;
           // GetWorldCorners index 3 is the bottom-right corner. It is converted into canvas space
           // and the tooltip is placed 60 right and 153 up from it; if the conversion fails, the
           // tooltip stays at the canvas origin.
           if (RectTransformUtility.ScreenPointToLocalPointInRectangle(parentTransform, worldCorners[3], eventData.pressEventCamera, out localPosition))
           {
              atacheditem.transform.localPosition = new Vector3(localPosition.x + 60f, localPosition.y+153);
           }
   	
   
   
  atacheditem.transform.Find ("Name").GetComponent<Text>().text = "Nazov jobu";
  atacheditem.transform.Find ("Basic2").GetComponent<Text>().text = "Popis jobu  djdjdjd d d d ddd d dd s s dasd fs f df ds f d : ";
  
    }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
	    // Destroys the copy stored by the latest OnPointerEnter.
	    DestroyObject(atacheditem);
    }
}
