/*
 * Swaps in cheaper rendering on touch control or quality 0: shader1 replaces every material's
 * shader, and mater, if set, replaces the first material.
 */
using UnityEngine;

public class Detail_setting : MonoBehaviour {

	public Shader shader1;
	public Material mater;
	
	// Use this for initialization
	void Start () {
		if (Main_menu.typ_ovladania == (int)Main.Typ.Dotyk || Main_menu.Setting_quality == 0) {
		
			foreach (Material mat in GetComponent<Renderer>().materials){
				if (shader1 != null) mat.shader = shader1;
			}

			if (mater != null) {
				// Renderer.materials hands back an array copy, so the change only takes effect
				// once assigned back.
				Material[] materials = GetComponent<Renderer>().materials;
				materials[0] = mater;
				GetComponent<Renderer>().materials = materials;
			}
		}	
	}
}
