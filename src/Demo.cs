/*
 * Plays a scripted intro whose progress is the static step number Demo_start: setting it to 1
 * starts the sequence, and 0 leaves Update idle. Each frame runs the block for the current step.
 * Odd steps raise the FlashBlack image's alpha, then swap the captions, configure the Change_space
 * on button_long_jump and schedule the next step. Even steps lower the alpha again and set the
 * static Demo_up, Demo_left and Camera_move.setSpeed values. Between steps Demo_start is parked at
 * 1000 while the Fadetext coroutine waits and then writes the next step number. The two captions
 * drift apart the whole time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Demo : MonoBehaviour {

	public GameObject Democanvas;
	/// <summary>
	/// Fade progress of the current step, advanced by Time.deltaTime and reset to 0 when the step
	/// ends; Mathf.Lerp clamps it, so overshooting 1 on the last frame still gives exactly the end
	/// alpha.
	/// </summary>
	private float i;
	/// <summary>
	/// Caption drift: 0.2 per second times 100 moves each caption 20 units per second, so after 10
	/// seconds they sit 200 units from their recorded places in opposite directions.
	/// </summary>
	private float j;
	public GameObject FlashBlack;
	/// <summary>
	/// 0 idle, 1 to 14 the steps, 1000 parked between steps; static, so it is shared by every
	/// instance.
	/// </summary>
	public static int Demo_start = 0;
	/// <summary>
	/// Left at its default 0; with end it bounds the alpha, odd steps lerping start to end and even
	/// steps end to start.
	/// </summary>
	private float start;
	private float end = 1f;
	public Text napis;
	/// <summary>
	/// Captured on the first active frame; each new caption is snapped back here before it drifts
	/// again.
	/// </summary>
	private Vector3 napis_pos;
	public Text napis2;
	private Vector3 napis_pos2;
	public GameObject start1;
	public GameObject start5;
	/// <summary>
	/// Even steps write these every frame of their fade, e.g. Demo_up -3 in steps 2 and 4, -2 in
	/// step 12, and Demo_left 3 in step 6, back to 0 in step 8.
	/// </summary>
	public static float Demo_up;
	public static float Demo_left;
	/// <summary>
	/// Guards the one-time setup and is never cleared here, so a second run skips it and reuses the
	/// first run's caption positions.
	/// </summary>
	private bool aktive;
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Waits, then sets the step; this is the only way out of the parked value 1000, so the wait is
	/// the hold time of the step that started it.
	/// </summary>
	IEnumerator Fadetext(float wait, int nextdemo) {
		yield return new WaitForSeconds(wait);
		Demo_start = nextdemo;
	}

	// Update is called once per frame
	void Update () {
		if (Demo_start != 0) {
			// FakeShip is looked up only when no ship is set, so an existing reference is kept.
			if (Main.main_ship == null) Main.main_ship = GameObject.Find("FakeShip").transform;
			if (!aktive) {
				aktive = true;
				Democanvas.SetActive(true);
				FlashBlack.SetActive(true);
				napis_pos = napis.transform.position;
				napis_pos2 = napis2.transform.position;
			}
			// j is reset only by odd steps, so drift carries on through each even step's fade and
			// hold.
			j = j + 0.2f * Time.deltaTime;
			napis.transform.position = new Vector3(napis_pos.x - j * 100, napis_pos.y, napis_pos.z);
			napis2.transform.position = new Vector3(napis_pos2.x + j * 100, napis_pos2.y, napis_pos2.z);
			// Step 1 fades in one second at rate 1; the later odd steps use rate 0.5 and take two.
			if (Demo_start == 1) {
				i = i + 1f * Time.deltaTime;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(start, end, i));
				if (i >= 1f) {
					// Parking at 1000 matters because the steps are separate ifs, not else-ifs:
					// writing 2 here would run the step-2 block in this same frame, and leaving 1
					// would start a new coroutine every frame.
					StartCoroutine(Fadetext(1f, 2));
					Demo_start = 1000;
					i = 0f;
					j = 0f;
					// Each odd step writes its own _type and spawn (5 with Demo_spawn1, then 10,
					// 1, 2, 3, 1, 0 with Demo_spawn2 to Demo_spawn7) and always Change 2;
					// GameObject.Find skips inactive objects, so these must be active or
					// GetComponent fails.
					Change_space longJump = GameObject.Find("button_long_jump").GetComponent<Change_space>();
					longJump._type = 5;
					longJump.Change = 2;
					longJump.jumpspawn = GameObject.Find("Demo_spawn1");
					// Only napis gets text here; napis2 keeps the text the scene gave it.
					napis.text = "V roku 2287 zachytila stanica Shining Star \n signál mimozemského pôvodu. ";
					napis.transform.position = napis_pos;
					napis2.transform.position = napis_pos2;
				}
			}
			// Even steps fade back in one second then hold: here 1 second plus a 10 second wait,
			// so step 3 starts about 11 seconds after step 2 began.
			if (Demo_start == 2) {
				i = i + 1f * Time.deltaTime;
				Demo_up = -3f;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(end, start, i));
				if (i >= 1f) {
					i = 0f;
					StartCoroutine(Fadetext(10f, 3));
					Demo_start = 1000;

				}
			}
			// Rate 0.5 makes this fade last two seconds, then a one second wait leads to step 4.
			if (Demo_start == 3) {
				i = i + 0.5f * Time.deltaTime;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(start, end, i));
				if (i >= 1f) {
					i = 0f;
					j = 0f;
					StartCoroutine(Fadetext(1f, 4));
					Demo_start = 1000;
					Change_space longJump = GameObject.Find("button_long_jump").GetComponent<Change_space>();
					longJump._type = 10;
					longJump.Change = 2;
					longJump.jumpspawn = GameObject.Find("Demo_spawn2");
					napis.text = "Zdrojom signálu bola terestrická planéta Wolf 1061c \n obiehajúca červený trpaslík.";
					napis.transform.position = napis_pos;
					napis2.text = "Planéta dostala nové meno. Hope.";
					napis2.transform.position = napis_pos2;
				}
			}
			if (Demo_start == 4) {
				i = i + 1f * Time.deltaTime;
				Demo_up = -3f;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(end, start, i));
				if (i >= 1f) {
					i = 0f;
					StartCoroutine(Fadetext(8f, 5));
					Demo_start = 1000;

				}
			}
			if (Demo_start == 5) {
				i = i + 0.5f * Time.deltaTime;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(start, end, i));
				if (i >= 1f) {
					i = 0f;
					j = 0f;
					StartCoroutine(Fadetext(1f, 6));
					Demo_start = 1000;
					Change_space longJump = GameObject.Find("button_long_jump").GetComponent<Change_space>();
					longJump._type = 1;
					longJump.Change = 2;
					longJump.jumpspawn = GameObject.Find("Demo_spawn3");
					napis.text = "Napriek tomu ze signál sa po 12 dňoch odmlčal, \n ľudia postavili a vyslali generačnú loď.";
					napis.transform.position = napis_pos;
					// Cleared so only one caption shows for this step.
					napis2.text = string.Empty;
					napis2.transform.position = napis_pos2;
					// start5 is switched on and never switched off here, as start1 is in step 13.
					start5.SetActive(true);
				}
			}
			if (Demo_start == 6) {
				i = i + 1f * Time.deltaTime;
				Demo_up = 0f;
				Demo_left = 3f;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(end, start, i));
				if (i >= 1f) {
					i = 0f;
					StartCoroutine(Fadetext(10f, 7));
					Demo_start = 1000;

				}
			}
			if (Demo_start == 7) {
				i = i + 0.5f * Time.deltaTime;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(start, end, i));
				if (i >= 1f) {
					i = 0f;
					j = 0f;
					StartCoroutine(Fadetext(1f, 8));
					Demo_start = 1000;
					Change_space longJump = GameObject.Find("button_long_jump").GetComponent<Change_space>();
					longJump._type = 2;
					longJump.Change = 2;
					longJump.jumpspawn = GameObject.Find("Demo_spawn4");
					napis.text = "Preslo dalších 200 rokov než sa loď vrátila a priniesla správy \n o opustenej planéte a množstvo artefaktov.";
					napis.transform.position = napis_pos;
					napis2.text = "Od tych cias stojí na orbite Venuše, kde ich skúmajú vedci.";
					napis2.transform.position = napis_pos2;
				}
			}
			if (Demo_start == 8) {
				i = i + 1f * Time.deltaTime;
				Demo_left = 0f;
				// Speed 2 is held through this step; step 10 lowers it to 1 and step 13 to 0.
				Camera_move.setSpeed = 2;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(end, start, i));
				if (i >= 1f) {
					i = 0f;
					StartCoroutine(Fadetext(10f, 9));
					Demo_start = 1000;

				}
			}
			if (Demo_start == 9) {
				i = i + 0.5f * Time.deltaTime;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(start, end, i));
				if (i >= 1f) {
					i = 0f;
					j = 0f;
					StartCoroutine(Fadetext(1f, 10));
					Demo_start = 1000;
					Change_space longJump = GameObject.Find("button_long_jump").GetComponent<Change_space>();
					longJump._type = 3;
					longJump.Change = 2;
					longJump.jumpspawn = GameObject.Find("Demo_spawn5");
					napis.text = "Vďaka tímto novým technológiam ľudia rýchlo ovládli \n slnečnú sústavu.";
					napis.transform.position = napis_pos;
					napis2.text = "Začali Dni Slávy ľudstva.";
					napis2.transform.position = napis_pos2;

				}
			}
			if (Demo_start == 10) {
				i = i + 1f * Time.deltaTime;
				Demo_up = 0f;
				Camera_move.setSpeed = 1;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(end, start, i));
				if (i >= 1f) {
					i = 0f;
					StartCoroutine(Fadetext(8f, 11));
					Demo_start = 1000;

				}
			}
			if (Demo_start == 11) {
				i = i + 0.5f * Time.deltaTime;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(start, end, i));
				if (i >= 1f) {
					i = 0f;
					j = 0f;
					StartCoroutine(Fadetext(1f, 12));
					Demo_start = 1000;
					Change_space longJump = GameObject.Find("button_long_jump").GetComponent<Change_space>();
					longJump._type = 1;
					longJump.Change = 2;
					longJump.jumpspawn = GameObject.Find("Demo_spawn6");
					napis.text = "Všetko vyzeralo perfektne, až kým vedci nezistili....";
					napis.transform.position = napis_pos;
					napis2.text = "...prečo mimozemštania svoju planétu opustili.";
					napis2.transform.position = napis_pos2;
				}
			}
			if (Demo_start == 12) {
				i = i + 1f * Time.deltaTime;
				Demo_up = -2f;
				Camera_move.setSpeed = 1;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(end, start, i));
				if (i >= 1f) {
					i = 0f;
					StartCoroutine(Fadetext(5f, 13));
					Demo_start = 1000;

				}
			}
			if (Demo_start == 13) {
				i = i + 0.5f * Time.deltaTime;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(start, end, i));
				if (i >= 1f) {
					// Cleared at the end of the last fade-out, before step 14 writes the same
					// values again each frame.
					Demo_up = 0f;
					Camera_move.setSpeed = 0;
					i = 0f;
					j = 0f;
					StartCoroutine(Fadetext(1f, 14));
					Demo_start = 1000;
					Change_space longJump = GameObject.Find("button_long_jump").GetComponent<Change_space>();
					longJump._type = 0;
					longJump.Change = 2;
					longJump.jumpspawn = GameObject.Find("Demo_spawn7");
					// Both captions are emptied, so the final step shows no text.
					napis.text = string.Empty;
					napis.transform.position = napis_pos;
					napis2.text = string.Empty;
					napis2.transform.position = napis_pos2;
					start1.SetActive(true);
				}
			}
			if (Demo_start == 14) {
				i = i + 1f * Time.deltaTime;
				Demo_up = 0f;
				Camera_move.setSpeed = 0;
				FlashBlack.GetComponent<RawImage>().color = new Color(FlashBlack.GetComponent<RawImage>().color.r, FlashBlack.GetComponent<RawImage>().color.g, FlashBlack.GetComponent<RawImage>().color.b, Mathf.Lerp(end, start, i));
				if (i >= 1f) {
					i = 0f;
					// 1000 matches no step, so the screen stays as it is after this fade-in; 10
					// seconds later 0 ends the intro.
					StartCoroutine(Fadetext(10f, 0));
					Demo_start = 1000;
				}
			}
		}
	}
}
