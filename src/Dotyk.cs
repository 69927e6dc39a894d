using UnityEngine;

/// <summary>
/// Static touch state: B1 and B2 start at -1, and Tpos is a shared position.
/// </summary>
public class Dotyk : MonoBehaviour {

	public static int B1 = -1;
	public static int B2 = -1;
	public static Vector3 Tpos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
