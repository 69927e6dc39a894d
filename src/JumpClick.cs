/*
 * Requests a jump by setting _type and Change = 2 on the Change_space component of
 * "button_long_jump", and hands over jumpspawn when one is set. Any collider entering the trigger
 * requests jump number jumptrigger.
 */
using UnityEngine;

public class JumpClick : MonoBehaviour {

    public int jumptrigger;
    public GameObject jumpspawn;

	public void JumpTo(int select_num){
		Change_space cs = GameObject.Find("button_long_jump").GetComponent<Change_space>();
		cs._type = select_num;
        cs.Change = 2;
        if (jumpspawn) {
            cs.jumpspawn = jumpspawn;
        }
    }
    
    private void OnTriggerEnter(Collider other) {

        JumpTo(jumptrigger);
    }
}
