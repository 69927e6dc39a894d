/*
 * Moves a shot forward each frame and finds hits by casting a ray ahead that covers about interval
 * seconds of flight. When a cast finds a collider, the shot keeps flying until the travel time to
 * that point has passed, and then SpracujHit applies effects chosen by strelec and the hit
 * object's tag. Torpedoes also steer toward zamerany_obj and explode by themselves after 8
 * seconds. Player and turret damage goes out as Photon RPCs with a flag byte packed by
 * Combine2222, and explosions come from the pool behind Main.audioBlast.
 */
using UnityEngine;

public class Strela_local : MonoBehaviour
{
	
	public byte strelec; //0 moja 1 enemaka veze 2 enemaky strela
	public float duration = 2f;
	public float speed_metersec = 400f;
	public short damage;
	public GameObject vybuchPrefab;
	AudioSource audioshot;
	private float interval = 0.4f;
	
	public byte colorx; //0 modry 1 green...
	Vector3 begin;
	
	float timer;
	bool hasHit;
	float timeTillImpact;
	RaycastHit hit;
	public LayerMask _layermask;
	
	public bool torpedo;
	public GameObject zamerany_obj;
	public int idecko;
	/// <summary>
	/// Turning factor for torpedoes, used as the Lerp weight; it grows by 0.1 per second from 0 and
	/// is capped at 1.
	/// </summary>
	float torp=0;
	
	void Start(){
		
		AudioSource[] sounds = GetComponents<AudioSource>();
		audioshot = sounds[0]; 
		if(Main_menu.Setting_sounds){audioshot.Play();}
		}
	
	void  OnEnable (){
		
		
		if(torpedo)
		{ 
		if(zamerany_obj==null)
			zamerany_obj = Main.zamerany_obj;
		
		// A torpedo with no hit explodes after 8 seconds through Destroy2, while other shots are
		// removed after 2 seconds without a blast; OnDisable cancels either call.
		Invoke ("Destroy2",8f);
		}
		else
		Invoke("Destroy", 2f);
		
		
		begin = transform.position;
		// Starting the timer above interval makes the first Update cast a ray at once.
		timer = interval + 1f;
		timeTillImpact = 0f;
		hasHit = false;
		torp=0;
	}
	
	void Destroy()
	{ 
		if(torpedo)
		{
		 DestroyObject (gameObject);	
		}
		else
		{ DestroyObject (gameObject);}
	}
	
		void Destroy2()
	{ 
			CreateBlast (transform.position);
		}
	
	void OnDisable() {CancelInvoke();}

	
	void Update()
	{
		// DestroyObject takes effect after this frame's Update, so the rest of this method still
		// runs once.
		if(Main_menu.game_state == 7)
		{DestroyObject (gameObject);}
		
		if(!hasHit && torpedo) //korekcia smeru a rychlosti letu torpeda
		{
		// Torpedoes gain 40 m/s each second while below 150 m/s.
		if(speed_metersec < 150){speed_metersec += 40F * Time.deltaTime;}
		if(zamerany_obj != null)
		{
		Quaternion _lookRotation = Quaternion.LookRotation(zamerany_obj.transform.position-transform.position);
		torp += Time.deltaTime * 0.1f;
		if(torp > 1f){torp=1f;}
		// Each frame the torpedo turns a fraction torp of the way toward facing the target, so
		// turning starts weak and tightens (torp is 0.5 after 5 seconds). Steering stops once a
		// hit is stored, so the torpedo then flies straight along the ray it cast.
		transform.rotation = Quaternion.Lerp(transform.rotation, _lookRotation, torp);
		}
		}
		
		float deltaInterval = interval;
		// The cast must cover at least one frame of movement: with a 0.5 s frame, deltaInterval is
		// 0.5 instead of 0.4.
		if (Time.deltaTime > deltaInterval) deltaInterval = Time.deltaTime;
		
		if (!hasHit && timer >= deltaInterval) {
			timer = 0;
			float dis = speed_metersec * deltaInterval;
			if (Physics.Raycast (transform.position, transform.forward, out hit, dis, _layermask)) {
				hasHit = true;
				// A hit 80 m away at 400 m/s is handled 0.2 s after the cast. At speed 0
				// timeTillImpact stays 0, so the hit is handled in this same Update.
				if (speed_metersec != 0)
					timeTillImpact = hit.distance / speed_metersec;
			}
			
			
			
			begin += transform.forward * dis;
		}
		
		timer += Time.deltaTime;
		if (hasHit && timer > timeTillImpact) {
			SpracujHit ();

		}
		else 
		{
			transform.position += transform.forward * speed_metersec * Time.deltaTime;//meters per second
		}
	}
	
	/// <summary>
	/// Every path through CreateBlast also ends the shot, because it calls Destroy after activating
	/// the pooled explosion.
	/// </summary>
	void CreateBlast (Vector3 position)
	{   
		GameObject blast = Main.audioBlast.GetPooledObject();
		blast.transform.position = position;
		blast.SetActive(true);
		Destroy ();
	
	}
	
	void SpracujHit ()
	{
		
		// When this returns, the shot is no longer moving and is removed only by the timed call
		// from OnEnable.
		if ((hit.collider == null)) {
			 Debug.Log("mesh collider is null!!!!");
			return;
		} 
		
		if (hit.collider.gameObject == null) {
			return; 
		} 
		
		
		// A strelec 0 shot does no damage. It only shows explosions and a station shield flash,
		// and it returns before the later branches.
		if (strelec == 0) //moja hit
			{
			if ((hit.collider.gameObject.tag == "Asteroid")) {
				CreateBlast (hit.point + hit.normal * 2);
			}
			
			if ((hit.collider.gameObject.tag == "Station")) {
				AnimShield sc = hit.collider.gameObject.GetComponent <AnimShield>();
				if (sc) {sc.aktivate = 1;}
				CreateBlast (hit.point + hit.normal * 3);
					}
			if ((hit.collider.gameObject.tag == "Turets")) {
				CreateBlast (hit.point + hit.normal * 3);
					}
			if ((hit.collider.gameObject.tag == "MainShip")) {
				}
				
				DestroyObject (gameObject);
		 return;	
		} //koniec 0 strelec
		
		if (strelec == 1) //aicka hit
			{
			 if ((hit.collider.gameObject.tag == "Enemak") ) {
				Aicka aic = hit.collider.gameObject.GetComponent <Aicka>();
				AnimShield sc = aic.ShieldObject.GetComponent <AnimShield>();
				sc.aktivate = 1;
				// ran is 1 to 99 because the int Random.Range excludes its upper bound. A value
				// below Main.AIValue(1) doubles damage, and a value below 5 then sets it to 0 even
				// on a critical. With proc 20, ran 3 gives a zero critical and ran 12 turns 30
				// into 60.
				int ran = UnityEngine.Random.Range(1,100);
				bool critical = false;
				int proc = (int) Main.AIValue(1);
				if(ran < proc ){critical = true; Main.AddAIExp(1,1);}
				if(critical == true)
				{damage += damage;}
				int proc2 = 5;
				if(ran < proc2 )
				{damage = 0;}
			
				aic.life -= damage;
				Main.VypisDmg(hit.point,damage,strelec,critical);
				
				CreateBlast (hit.point);
					}
					
			if ((hit.collider.gameObject.tag == "Station")) {
				AnimShield sc = hit.collider.gameObject.GetComponent <AnimShield>();
				if (sc) {sc.aktivate = 1;}		
				CreateBlast (hit.point + hit.normal * 3);
					}
					
			if ((hit.collider.gameObject.tag == "Friendly")) { //turets friendly je nepriatelsky
				AnimShield sc = hit.collider.gameObject.GetComponent <AnimShield>();
				if (sc) {sc.aktivate = 1;}
				CreateBlast (hit.point + hit.normal * 3);
					}
					
			if ((hit.collider.gameObject.tag == "Asteroid")) {
				CreateBlast (hit.point + hit.normal * 2);
			}
			
			 if ((hit.collider.gameObject.tag == "MainShip") ) {
				int ran = UnityEngine.Random.Range(1,100);
				bool critical = false;
				int proc = (int) Main.AIValue(1);
				if(ran < proc ){critical = true;}
				if(critical == true)
				{Main.AddAIExp(1,1);damage += damage;}
				byte crit = 0; if(critical == true){crit = 1;}
				// Only the top 2-bit field carries the critical flag, so the byte is 64 for a
				// critical and 0 otherwise.
				byte combine = Combine2222(crit,0,0,0);
				
	  			hit.collider.gameObject.GetComponent<PhotonView>().RPC("take_damage", PhotonTargets.All,damage,hit.point,combine,colorx,PhotonNetwork.player.ID); //prve je dmg
				Destroy(); 
		   		}
		
		 	 if ((hit.collider.gameObject.tag == "Turets") ) {
			 	 //aicka na friendly turets
			 	int ran = UnityEngine.Random.Range(1,100);
				bool critical = false;
				int proc = (int) Main.AIValue(1);
				if(ran < proc ){critical = true;}
				if(critical == true)
				{Main.AddAIExp(1,1);damage += damage;}
				byte crit = 0; if(critical == true){crit = 1;}
				byte combine = Combine2222(crit,0,0,0);
				// Damage is sent only when the collider's parent is tagged Turets. The RPC goes to
				// the player found by the local player's own ID, and the number and blast show
				// either way.
				if(hit.collider.gameObject.transform.parent.gameObject.tag == "Turets") 	//friendly turets
				{
				GameObject neprieturet = hit.collider.gameObject.transform.parent.gameObject;
				neprieturet.GetComponent<PhotonView>().RPC("take_damage_turet", PhotonPlayer.Find(PhotonNetwork.player.ID),damage,hit.point,combine);
				}
				
				Main.VypisDmg(hit.point,damage,1,critical);
				
				CreateBlast (hit.point);
				Destroy();
				 }		
		
			} //koniec1 strelec
			
			if(strelec == 3)
			{
				if ((hit.collider.gameObject.tag == "MainShip") ) {
				
				byte crit = 0;
				
				// Third field 1 and no critical give the byte 4. The colour argument is 0, and
				// idecko is sent as the ID.
				byte combine = Combine2222(crit,0,1,0);
				
	  			hit.collider.gameObject.GetComponent<PhotonView>().RPC("take_damage", PhotonTargets.All,damage,hit.point,combine,(byte)0,idecko);
				CreateBlast (hit.point);
		   		}
				
				if ((hit.collider.gameObject.tag == "Enemak")) {
			
				Aicka aic = hit.collider.gameObject.GetComponent <Aicka>();
				AnimShield sc = aic.ShieldObject.GetComponent <AnimShield>();
				sc.aktivate = 1;
			
			
				aic.life -= damage;
				
				CreateBlast (hit.point);
					}
			}
		
			 if (strelec == 2) //aicka torpedo efekt
			{
			
			 if ((hit.collider.gameObject.tag == "MainShip") ) {
				int ran = UnityEngine.Random.Range(1,100);
				bool critical = false;
				int procent = 10;
				// Fixed chance: 9 of the 99 possible ran values double the damage, and the flag
				// byte becomes 72 instead of 8.
				if(ran < procent ){critical = true; }
				if(critical == true)
				{damage += damage;}
			
				byte crit = 0;
				if(critical == true){crit = 1;}
				byte combine = Combine2222(crit,0,2,0);
				
	  			hit.collider.gameObject.GetComponent<PhotonView>().RPC("take_damage", PhotonTargets.All,damage,hit.point,combine,colorx,idecko);
				Destroy(); 
		   		}
			
			 if ((hit.collider.gameObject.tag == "Station")) {
				CreateBlast (hit.point + hit.normal * 3);
					}
					
			if ((hit.collider.gameObject.tag == "Turets")) { //turets 
				CreateBlast (hit.point);
					}
			}
		Destroy (); // a shot ends where it hits, whatever it hit
	}
	
	private static byte Combine224(byte b1, byte b2, byte b3){
	   return (byte)((b1<<6) + (b2<<4) + (b3));
	}
	
	/// <summary>
	/// Packs four 2-bit fields with b1 highest, so (1,0,2,0) gives 64 + 8 = 72. The fields are
	/// added, not masked, so inputs above 3 spill into the next field.
	/// </summary>
	private static byte Combine2222(byte b1, byte b2, byte b3, byte b4){
	
		return (byte)((b1<<6) + (b2<<4) + (b3<<2) + (b4));
	}
}
