/*
 * Runs a jump between spaces as a state machine held in Change, started by a click on this object.
 * A click from state 0 picks the other of spaces 1 and 2 and enters state 4, which starts the
 * timed coroutines. The camera's shared Speed rises in state 3, the new space is applied in state
 * 2, and Speed falls back to zero in state 1 before Change returns to 0. Change_space.jump_play
 * and Camera_move.Speed are statics shared with the camera script, which shakes the view while a
 * jump plays.
 */
using UnityEngine;
using System.Collections;

public class Change_space : MonoBehaviour {

	private bool fadni;

	private float start;
	private float i;
	public int _type;                
	public GameObject[] efekty;
	public Color[] colx;
	/// <summary>
	/// Jump phase: 0 idle, 4 just clicked, 3 speeding up, 2 switch space, 1 slowing down.
	/// </summary>
	public int Change;
	private int zal_type;
	public int[] sname;
	public Material[] mat;
	public GameObject flashobject;
	public GameObject[] obj;
	private AudioSource audioTresk;
	public static bool Change_now;
	public GameObject jumpspawn;
	// Use this for initialization
	
	public bool instant;
	public GameObject namefade;
	
	void Start () {
		AudioSource[] _audio = GetComponents<AudioSource>();
		audioTresk = _audio[0];
		zal_type = Main_menu.space_type;
		RenderSettings.ambientLight = colx[Main_menu.space_type];
	}
	float end = 0.8f;
	
	public static bool jump_play = false;
	IEnumerator nextfaze() {
       yield return new WaitForSeconds(1.5f);
		jump_play = false;
       Change = 2;
	}
	IEnumerator nextfazesound() {
		yield return new WaitForSeconds(1.1f);
		audioTresk.Play();
	}
	
	void Update () {
		if (Change_now)
		{
			Change_now = false;
			Debug.Log("Set skybox:   "+Main_menu.space_type);
			RenderSettings.skybox = mat[Main_menu.space_type];
		}
		//fadeOut
		if (fadni)
		{
			
			// A step of 5 per second finishes each fade in 0.2 s; for example, after 0.1 s i is
			// 0.5 and alpha is halfway between start and end.
			i +=  Time.deltaTime*5;
			Color col = flashobject.GetComponent<UnityEngine.UI.RawImage>().color;
			col.a = Mathf.Lerp(start,end,i);
			flashobject.GetComponent<UnityEngine.UI.RawImage>().color = col;
			if (i>=1)
			{
				col.a = end;
				flashobject.GetComponent<UnityEngine.UI.RawImage>().color = col;
				fadni = false;
				// Only the fade out ends at zero, so the flash stays active between the two halves
				// started by FlashWhenHit.
				if (end==0)
					flashobject.SetActive(false);
				
			}
			
			
		}
		//done fadeOut
		//start fadeIn
		if (Change==4)
		{
			jump_play = true;
			
			Change = 3;
			StartCoroutine(nextfazesound());
			
			StartCoroutine(nextfaze());
		}
		if (Change==3)
		{
			Camera_move.Speed += 1f*Time.deltaTime;
		}
		if (Change==1)
		{
			if (namefade!=null)
				namefade.SetActive(true);
			Camera_move.Speed -= 1f*Time.deltaTime;
			if (Camera_move.Speed<=0)
			{
				Camera_move.Speed = 0;
                Change = 0;
				
			}
			
		}
		//donefadeitn
		if (Change==2)
		{
            if (!instant)
				StartCoroutine(FlashWhenHit());
			// Skipped when the type is unchanged, so the space object about to be shown is not
			// switched off.
			if (zal_type!=_type)
			{
				obj[zal_type].SetActive(false);
				if (efekty[zal_type])
					efekty[zal_type].SetActive(false);
			}
			obj[_type].SetActive(true);
			zal_type = _type;
			RenderSettings.ambientLight = colx[_type];
			if (efekty[_type])
				efekty[_type].SetActive(true);
			RenderSettings.skybox = mat[_type];
			Main_menu.space_type = (byte)_type;
			Debug.Log("Nacitany novy vesmir  .....Old space:"+zal_type + " New space:"+_type);
			Main_menu.LoadNewSpace = true;
            Main.space_name = Main_menu.PD.GetText(sname[_type]);
			
			GameObject camjump = null;
			if (jumpspawn)
				camjump = jumpspawn;
			
			if (camjump!=null)
			{
				Debug.Log("zmena kamery");
                Main.main_ship.position = camjump.transform.position;
                Main.main_ship.rotation = camjump.transform.rotation;
				Camera.main.transform.position = Main.main_ship.TransformPoint(0f, 14f, -35f);
			}
			
			
			Camera_move.setSpeed = 0;
			if (instant)
				Change = 0;
			else
				Change = 1;
		}
		
	}
	void OnMouseDown() {
		if (Change==0)
		{
			Change = 4;
			_type = Main_menu.space_type;
			if (_type==1)
				_type = 2;
			else if (_type==2)
				_type = 1;
		}
	}
	IEnumerator FlashWhenHit() {
		flashobject.SetActive(true);
		fadni = true;
		start = 0;
		end = 0.8f;
		i = 0f;
		yield return new WaitForSeconds(0.2f);
		fadni = true;
		start = 0.8f;
		end = 0f;
		i = 0f;
	}
}
