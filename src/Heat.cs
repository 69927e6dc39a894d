/*
 * Scrolls the material float "_offset" each frame to animate the surface. When Bill_board is set,
 * it turns the object to match cam_trans's facing.
 */
using UnityEngine;

public class Heat : MonoBehaviour {

	float uvAnimationRate = 8f;
    float uvOffset;
    public float mspeed = 0.0018f;
    Renderer ren;

    public bool Bill_board = false;
    public Transform cam_trans;

    // Use this for initialization
    void Start () {
        ren = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // The offset grows by 8 * 0.0018 = 0.0144 per second.
        float mysp = 0.0018f;
        uvOffset += uvAnimationRate * mysp * Time.deltaTime;
        ren.material.SetFloat("_offset", uvOffset);
    }

    void Update()
    {
        if (Bill_board)
        {
            // Copies the camera's forward direction instead of pointing at the camera, so all
            // billboards stay parallel.
            transform.rotation = Quaternion.LookRotation(cam_trans.forward, Vector3.up);
        }
    }
}
