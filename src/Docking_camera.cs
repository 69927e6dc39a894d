/*
 * Moves the camera between anchor transforms. The public gotoCam picks a target: 1 left, 2 right
 * and 3 center over one second, 4 door over 200 and 5 center over 300. Update notices a change of
 * gotoCam, restarts the timer and clears gotoCam to 0 when t reaches 1. Start places the camera at
 * camCenter.
 */
using UnityEngine;

public class Docking_camera : MonoBehaviour {

	public static bool undock = false;
	private Vector3 pos;
	public Transform camCenter;
	public Transform camLeft;
	public Transform camRight;
	public Transform camDoor;
	private Vector3 objekt;
	public float cosTime;
	public int gotoCam;
	private float fTime;
	/// <summary>
	/// Last gotoCam seen, so the timer restarts only on a change.
	/// </summary>
	private int zalgoto;
	private Transform zalCenter;
	public GameObject[] ships;
	private GameObject atachedship;
	
	// Use this for initialization
	void Start () {
		multakdocking ();
	}

	private void multakdocking (){
		undock = false;
		transform.position = camCenter.position;
		transform.rotation = camCenter.rotation;
		zalCenter = transform;
	}
	/// <summary>
	/// Spawns ships[0] at Cube_out, aims at its Cube_player child for the player's ship, treats
	/// in_station 0 as 1 and builds spawn_to from it: station 2 gives "Spawn_2_1".
	/// </summary>
	private void docking (){
		undock = false;
		transform.position = camDoor.position;
		transform.rotation = camDoor.rotation;
		atachedship = (GameObject)Instantiate(ships[0], GameObject.Find("Cube_out").transform.position, Quaternion.identity);
		objekt = atachedship.transform.Find("Cube_player" + Main_menu.p_ship).transform.position;
		transform.LookAt (objekt);
		zalCenter = transform;
		if (Main_menu.in_station == 0) Main_menu.in_station = 1;
		GameObject.Find("Napis" + Main_menu.in_station).transform.GetComponent<Renderer>().enabled = true;
		Main_menu.spawn_to = "Spawn_" + Main_menu.in_station + "_1";
	}
	
	// Update is called once per frame
	void Update () {

		if (gotoCam != zalgoto) {
			fTime = Time.time;
			zalgoto = gotoCam;
			// zalCenter refers to the camera's own Transform, not a snapshot, so each frame lerps
			// from where the camera now is. The move eases toward the target: with 200 seconds, t
			// after one second is 0.005, so each frame closes 0.5% of the remaining gap and
			// arrives long before t reaches 1.
			zalCenter = transform;
		}

		if (gotoCam == 1) {
			float t = ((Time.time - fTime) / 1f);
			// Clearing both values together keeps the change check quiet and lets the same target
			// be requested again later.
			if (t > 1f) {
				t = 1f;
				gotoCam=0;
				zalgoto = gotoCam;
			}
			transform.position = Vector3.Lerp(zalCenter.position, camLeft.position, t);
			transform.rotation = Quaternion.Lerp(zalCenter.rotation, camLeft.rotation, t);
		}

		if (gotoCam == 2) {
			float t = ((Time.time - fTime) / 1f);
			if (t > 1f) {
				t = 1f;
				gotoCam=0;
				zalgoto = gotoCam;
			}
			transform.position = Vector3.Lerp(zalCenter.position, camRight.position, t);
			transform.rotation = Quaternion.Lerp(zalCenter.rotation, camRight.rotation, t);
		}

		if (gotoCam == 3) {
			float t = ((Time.time - fTime) / 1f);
			if (t > 1f) {
				t = 1f;
				gotoCam=0;
				zalgoto = gotoCam;
			}
			transform.position = Vector3.Lerp(zalCenter.position, camCenter.position, t);
			transform.rotation = Quaternion.Lerp(zalCenter.rotation, camCenter.rotation, t);
		}

		if (gotoCam == 4) {
			float t = ((Time.time - fTime) / 200f);
			if (t > 1f) {
				t = 1f;
				gotoCam=0;
				zalgoto = gotoCam;
			}
			transform.position = Vector3.Lerp(zalCenter.position, camDoor.position, t);
			transform.rotation = Quaternion.Lerp(zalCenter.rotation, camDoor.rotation, t);
		}

		if (gotoCam == 5) {
			float t = ((Time.time - fTime) / 300f);
			if (t > 1f) {
				t = 1f;
				gotoCam=0;
				zalgoto = gotoCam;
			}
			transform.position = Vector3.Lerp(zalCenter.position, camCenter.position, t);
			transform.rotation = Quaternion.Lerp(zalCenter.rotation, camCenter.rotation, t);
		}
	}
}
