/*
 * All four Unity callbacks here have empty bodies, so nothing happens.
 */
using UnityEngine;

public class EnterToTrigger : MonoBehaviour {

	void Start () {
	
	}
	
	void Update ()
    {
	
	}

    void OnTriggerEnter(Collider aCol)
    {
       
    }

    void OnTriggerExit(Collider aCol)
    {

    }

}
