/*
 * Shows or hides this object's mesh renderer, its optional collider and the mesh renderers of its
 * children, following the global Main_menu.space_type. It acts only when that value changes:
 * zalvisible holds the last value seen. VisibleIn and VisibleIn2 are the two space types in which
 * it shows. With shipDisable set, it instead hides everything, child mesh colliders included, once
 * Main_menu.p_ship differs from ship_num.
 */
using UnityEngine;

public class Objekty : MonoBehaviour {
	public  int VisibleIn=0;
	/// <summary>
	/// Starts at -1, so the first Update applies visibility unless space_type is also -1.
	/// </summary>
	public  int zalvisible=-1;
	public  bool useCollider=false;
	public bool useDetailSetting=false;

	public  bool shipDisable=false;
	public int ship_num=-1;
	public  int VisibleIn2=0;

	void Start() {
	}

	void Update() {
		if(!shipDisable){
			
			if(zalvisible!=Main_menu.space_type){
				zalvisible=Main_menu.space_type;
				// Example: with VisibleIn 0 and VisibleIn2 2, space type 2 shows the object and
				// space type 1 hides it.
				if(Main_menu.space_type==VisibleIn || Main_menu.space_type==VisibleIn2){
					
					Renderer renderer = gameObject.GetComponent<MeshRenderer>();
					if(renderer!=null){
						GetComponent<Renderer>().enabled = true;
						if(useCollider) GetComponent<Collider>().enabled = true;
					}
					
					WithForeachLoopEnable();
				} else {
					
					Renderer renderer = gameObject.GetComponent<MeshRenderer>();
					if(renderer!=null){
						GetComponent<Renderer>().enabled = false;
						if(useCollider) GetComponent<Collider>().enabled = false;
					}
					
					WithForeachLoopDisable();
				}
				
			
			}

		}
		
		if(shipDisable){
			if(ship_num!=Main_menu.p_ship && zalvisible!=0){
				// Setting zalvisible to 0 makes this block run only once, since nothing in this
				// branch resets it.
				zalvisible=0;
				transform.GetComponent<Renderer>().enabled = false;
				transform.GetComponent<Collider>().enabled = false;
				WithForeachLoopDisableAll();
			}
		}
	}

	void WithForeachLoopDisableAll() {
		  // GetComponentsInChildren also returns this object's own Transform and skips inactive
		  // children.
		  Transform[] ChildObjects = gameObject.GetComponentsInChildren<Transform>();
		  foreach (Transform child in ChildObjects) {
			  if (child.GetComponent<MeshRenderer>()) {
				  child.GetComponent<MeshRenderer>().enabled = false;
			  }
			  if (child.GetComponent<MeshCollider>()) {
				child.GetComponent<MeshCollider>().enabled = false;
			}
		}
	}



	
	void WithForeachLoopDisable() {
		  Transform[] ChildObjects = gameObject.GetComponentsInChildren<Transform>();
		  foreach (Transform child in ChildObjects) {
			  if (child.GetComponent<MeshRenderer>()) {
				  child.GetComponent<MeshRenderer>().enabled = false;
			  }
		}
	}
	
	void WithForeachLoopEnable() {
		Transform[] ChildObjects = gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform child in ChildObjects) {
			if (child.GetComponent<MeshRenderer>())
			{
				// Children tagged "norender" stay hidden when the rest is shown.
				if(child.tag!="norender") child.GetComponent<MeshRenderer>().enabled = true;
			}
		}
	}
	
}
