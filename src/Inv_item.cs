/*
 * Shows one icon from a texture atlas of 8 by 8 cells by setting the material's offset and scale
 * from item_type. When move is set, it glides to the position of vInv over 0.1 s and then takes
 * vInv's parent as its own. timex and startpos are captured once in Start, so that travel time is
 * measured from the object's first frame.
 */
using UnityEngine;

public class Inv_item : MonoBehaviour {

    public int item_type;
    public Vector3 pos;
    public GameObject vInv;

    public bool move;
    Vector3 startpos;
    float timex;

	void Start () {
        SetItem(item_type);
        timex = Time.time;
        startpos = transform.position;
	}
	void Update () {
        if (move){
            float fracComplete = (Time.time - timex) / 0.1f;
            if (fracComplete>1.0f){
                fracComplete = 1.0f;
                move=false;
                // Reparenting happens only once, on the frame that clamps the fraction to 1,
                // because move is cleared here.
                transform.parent = vInv.transform.parent;
            }
            transform.position = Vector3.Lerp(startpos, vInv.transform.position, fracComplete);
        } else {
            
        }
	}

    /// <summary>
    /// Index 10 gives column 2 and row 1, so the offset is (0.25, 0.75). The y offset counts down
    /// from the top because texture v runs upward. Indexes of 64 and above wrap around to the first
    /// cells.
    /// </summary>
    void SetItem(int index){
        int xcount = 8;
        int ycount = 8;
        int x = 0;
        int y = 0;
        int max = 64;  

        index %= max;             
        float sizex = 1.0f / xcount;
        float sizey = 1.0f / ycount;
        Vector2 size = new Vector2(sizex, sizey);

        int posx = index % xcount;
        int posy = index / xcount;

        float offsetx = (posx+x) * size.x;
        float offsety = (1.0f-size.y) - (posy+y)*size.y;
        Vector2 offset = new Vector2(offsetx, offsety);

        GetComponent<Renderer>().material.SetTextureOffset("_MainTex",offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex",size);
    }
}
