/*
 * Shows one cell of an 8 by 8 texture atlas on this object's material, taking the cell from
 * Main_menu.signselected while sign changing is on, or from the index passed to NewSign.
 */
using UnityEngine;

public class AutoChangeSign : MonoBehaviour {

	Renderer ren;
	int sign;

	void Start () {
		ren = GetComponent<Renderer>();
		if(Main_menu.ChangeSign){
			SetMat(Main_menu.signselected);
		}
	}
	
	public void NewSign(int num){
		// The renderer is fetched again so NewSign also works when called before Start.
		ren = GetComponent<Renderer>();
		SetMat(num);
	}
	
	void Update () {
		// sign starts at 0, so a selection of 0 is only applied by Start.
		if(Main_menu.ChangeSign && sign != Main_menu.signselected){
			sign = Main_menu.signselected;
			SetMat(sign);
		}
	}
	
	void SetMat(int index){
		int widthcount = 8;
		int heightcount = 8;
		int addX = 0;
		int addY = 0;
		int maxcount = 64;
		
		
		index = index % maxcount;
		
		float sizeX = 1.0f/widthcount;
		float sizeY = 1.0f/heightcount;
		Vector2 size = new Vector2(sizeX, sizeY);
		int x = index % widthcount;
        int y = index / widthcount;
		float posX = (x + addX) * size.x;
        // Rows count down from the top of the texture. Example: index 10 gives x 2, y 1, offset
        // (0.25, 0.75) with scale 0.125.
        float posY = 1f - size.y - (y + addY) * size.y;
        Vector2 offset = new Vector2(posX, posY);
		ren.material.SetTextureOffset("_MainTex", offset);
        ren.material.SetTextureScale("_MainTex", size);
	}
}
