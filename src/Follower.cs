/*
 * Chase camera that each frame eases toward a point height units above and distance units behind
 * the target in its local frame, and turns to face it.
 */
using UnityEngine;

public class Follower : MonoBehaviour {

	public static float Speed = 0;

    public int number_cam = 1;
    private float distance = 15;
    private float height = 8f;
    private float damping = 5f;
    private bool smoothRotation = true;
    private float rotationDamping = 10f;
    public static int setSpeed;
    private Transform target;

    void Start () 
	{
        // The object must be named "starget" followed by Main_menu.p_ship; if none exists, Find
        // returns null and reading transform throws.
        target = GameObject.Find("starget" + Main_menu.p_ship).transform;
    }

	void Update () 
	{
        Vector3 wantedPosition;
        wantedPosition = target.TransformPoint(0, height, -distance);
        // The factor is the share of the remaining gap covered per frame; at 60 fps it is about
        // 0.0167 × 5 ≈ 0.083.
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

        if (smoothRotation)
        {
            Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
        }
        else transform.LookAt(target, target.up);
    }
}
