/*
 * Turns this object every frame so it faces away from the main camera, keeping its own up axis.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {
        transform.rotation = new Quaternion(0f, 0.0f, 0f, 0.0f);
        transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position, transform.up);
    }
}
