/*
 * A component whose one public method, OpenPaco, has an empty body, so calling it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Link : MonoBehaviour {

    public void OpenPaco(){
    }

}
