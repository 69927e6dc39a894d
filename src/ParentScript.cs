/*
 * On Start, moves this object under a container found by name, chosen by ParentWindow. Code 6
 * picks RepairContainer, or MultakUpgradeContainer when Main_menu.game_state is 0. Codes without a
 * branch leave the parent unchanged. GameObject.Find returns only active objects, so the container
 * must be active when Start runs; otherwise go is null and go.transform throws.
 */
using UnityEngine;

public class ParentScript : MonoBehaviour {

	public int ParentWindow=0;

	private Transform myParent;
	private RectTransform rectTransform;
	private GameObject go;
	// Use this for initialization
	void Start () {
		go=null;
		if (ParentWindow==1){
			go=GameObject.Find ("ShopContainer");
			// false keeps local position, rotation and scale instead of world values, so the item
			// is laid out relative to the container.
			this.transform.SetParent(go.transform, false);
		}
		
		if (ParentWindow==4){
			go=GameObject.Find ("AIContainer");
			this.transform.SetParent(go.transform, false);
		}
		
		if (ParentWindow==5){
			go=GameObject.Find ("DialogContainer");
			this.transform.SetParent(go.transform, false);
		}
		
		if (ParentWindow==6 && Main_menu.game_state!=0){
			go=GameObject.Find ("RepairContainer");
			this.transform.SetParent(go.transform, false);
		}
		
		if (ParentWindow==6 && Main_menu.game_state==0){
			go=GameObject.Find ("MultakUpgradeContainer");
			this.transform.SetParent(go.transform, false);
		}
		
		if (ParentWindow==7){
			go=GameObject.Find ("JobsContainer");
			this.transform.SetParent(go.transform, false);
		}
		
		if (ParentWindow==8){
			go=GameObject.Find ("QuestsContainer");
			this.transform.SetParent(go.transform, false);
		}
		
		if (ParentWindow==9){
			go=GameObject.Find ("LootContainer");
			this.transform.SetParent(go.transform, false);
		}
		
		if (ParentWindow==10){
			go=GameObject.Find ("OrbitContainer");
			this.transform.SetParent(go.transform, false);
		}

		if (ParentWindow==11){
			go=GameObject.Find ("PlayersContainer");
			this.transform.SetParent(go.transform, false);
		}

		if (ParentWindow==12){
			go=GameObject.Find ("PlayersContainerBlue");
			this.transform.SetParent(go.transform, false);
		}

		if (ParentWindow==13){
			go=GameObject.Find ("PlayersContainerRed");
			this.transform.SetParent(go.transform, false);
		}

		if (ParentWindow==14){
			go=GameObject.Find ("PlayersContainerTB");
			this.transform.SetParent(go.transform, false);
		}
		
		if (ParentWindow==21){
			go=GameObject.Find ("MultakShopContainer");
			this.transform.SetParent(go.transform, false);
		}
		
		if (ParentWindow==23){
			go=GameObject.Find ("AchievContainer");
			this.transform.SetParent(go.transform, false);
		}

		if (ParentWindow==28){
			go=GameObject.Find ("SignContainer");
			this.transform.SetParent(go.transform, false);
		}
	

	
	 
	}
	

}
