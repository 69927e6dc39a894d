/*
 * Walks each canvas's hierarchy depth-first, last child first. Each inactive child is activated
 * while its subtree is walked, then deactivated again. j counts inactive children, o active ones,
 * and k active ones with no inactive ancestor.
 */
using UnityEngine;

public class Ofajc : MonoBehaviour {

	int j=0;
	int k=0;
	int o=0;
	int s = 0;
	
	public  GameObject[] Canvases;


	// Use this for initialization
	void Start () {
		
		for(int i=0; i<Canvases.Length;i++){
			j=0;
			k=0;
			o=0;
			s = 0;
			rozklad(Canvases[i].transform);
		}
	}
	
	void rozklad(Transform trans){
		for (int i = trans.childCount - 1; i >= 0; i--) {
			GameObject child = trans.GetChild (i).gameObject;
			if(child.activeSelf==false){
				j++;
				child.SetActive(true);
				s++;
				rozklad(child.transform);
				s--;
				child.SetActive(false);

			} else {
				o++;
				if(s==0){
					k++;
				}
				rozklad(child.transform);
			}
		}
	}
}
