using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// Strela.
/// </summary>
public class Strela : Photon.MonoBehaviour
{
	private AudioSource audioshot;
	private Vector3 begin;
	
	public int speed_metersec = 400;	// v metroch za sekundu
	private float interval = 0.4f;
	private float timer;
	private bool hasHit;
	private float timeTillImpact;
	private RaycastHit hit;
	public LayerMask _layermask;
	
	public float duration = 2f;
	
	public byte strelec;
	public short damage;		// dmg je nastaveny v inspektore
	public GameObject vybuchPrefab;
	public bool torpedo;
	private float torp;
	private bool ishit;


	/// <summary>
	/// Awake this instance: the sound is there before the first OnEnable plays it.
	/// </summary>
	void Awake ()
	{
		AudioSource[] sounds = GetComponents<AudioSource> ();
		audioshot = sounds [0];
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable ()
	{
		// Torpedoes blow up after 8 s; other shots are removed after 2 s without a blast.
		if (torpedo) {
			Invoke ("Destroy2", 8);
		} else
			Invoke ("CmdDestroy", 2);
			
		if (strelec == 1) {
			audioshot.Play ();
		}
		begin = transform.position;
		// Starting the timer above the interval makes the first Update raycast at once.
		timer = interval + 1;
		timeTillImpact = 0;
		hasHit = false;
		torp = 0;
	}
	
	/// <summary>
	/// Destroy.
	/// </summary>
	void CmdDestroy ()
	{ 
		if (torpedo)
			DestroyObject (gameObject);
		else
			PhotonNetwork.Destroy (gameObject);
	}

	/// <summary>
	/// Destroy2.
	/// </summary>
	void Destroy2 ()
	{
		CmdCreateBlast (transform.position);
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable ()
	{
		CancelInvoke ();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// Only the owning client moves the shot and deals its hits.
		if (!photonView.isMine) {
			return;
		}
		if (ishit)
						return;
		if (!hasHit && torpedo) {
			// Torpedoes speed up by 1 each frame until 150 and turn more and more toward the
			// locked target.
			if (speed_metersec < 150)
				speed_metersec += 1;
			if (Main.zamerany_obj != null) {
				Quaternion lookRotation = Quaternion.LookRotation (Main.zamerany_obj.transform.position - transform.position);
				torp += Time.deltaTime*0.1f;
				if (torp > 1f)
					torp = 1;
				transform.rotation =  Quaternion.Lerp (transform.rotation, lookRotation, torp);
			}
		}
		float maxDeltatime = interval;
		if (Time.deltaTime > maxDeltatime)
						maxDeltatime = Time.deltaTime;
		
		if (!hasHit && timer >= maxDeltatime) {
			
			timer = 0;
			// Looks one interval ahead, or one frame ahead when the frame is longer, so fast shots
			// do not pass through colliders.
			float dist = speed_metersec * maxDeltatime; 
			
			if (Physics.Raycast (transform.position, transform.forward, out hit, dist, _layermask.value)) {
					hasHit = true;
					if (speed_metersec != 0) {
							timeTillImpact = hit.distance / speed_metersec;
					}
			}
			begin = begin + transform.forward * dist;
		}
			
		timer += Time.deltaTime;

			
		// After a hit the shot keeps flying until it has covered the distance to the hit point,
		// then resolves the hit.
		if(hasHit && timer > timeTillImpact)
		{				
			ishit = true;
				SpracujHit();	
		}
		else
		{
				transform.position += transform.forward * speed_metersec * Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Creates the blast.
	/// </summary>
	/// <param name="position">Position.</param>
	void CmdCreateBlast (Vector3 position)
	{
		// The blast is created over the network before the shot is removed.
		PhotonNetwork.Instantiate ("Vybuch", position, Quaternion.identity, 0);
		CmdDestroy ();
	} 
	
	/// <summary>
	/// Sprava the hit.
	/// </summary>
	void SpracujHit ()
	{
		if (strelec == 0) {
				DestroyObject (gameObject);
			}
		if (!hit.collider)
						return;
				//hp ubude iba ak je nepriatel
		if (strelec == 1) {
				// na enemakovi
				if (hit.collider.gameObject.tag == "Enemak") {
						Aicka ene = hit.collider.gameObject.GetComponent<Aicka> ();
						AnimShield sh = ene.ShieldObject.GetComponent<AnimShield> ();
						sh.aktivate = 1; // zasiahnuty
						
						// crit dmg
						int rollcrit = UnityEngine.Random.Range (1, 100);
						bool critdmg = false;
						// Rolls below the AI crit value crit; a roll of 3 with a value of 10 is a
						// crit, and damage grows from 20 to 40.
						int critChanceToEnemy = (int)Main.AIValue (1);
						if (rollcrit < critChanceToEnemy) {
								critdmg = true;
								Main.AddAIExp (1, 1);
						}
						if (critdmg)
								damage = (short)(damage + damage);
						
						int cMissweap = 5;
						if (rollcrit < cMissweap)
								damage = 0;
						
						ene.life -= damage;
						Main.VypisDmg (hit.point, damage, strelec, critdmg);
						CmdCreateBlast (hit.point);
				}
				// na stanici sprava len iskry

				if (hit.collider.gameObject.tag == "Station") {
						AnimShield sh = hit.collider.gameObject.GetComponent<AnimShield> ();
						if (sh)
								sh.aktivate = 1;
						// Stations and friendly ships only get a blast moved 3 units out along the
						// surface normal and take no damage.
						CmdCreateBlast (hit.point + hit.normal * 3);
				}
				//na druhej fregate
				if (hit.collider.gameObject.tag == "Friendly") {
						AnimShield sh = hit.collider.gameObject.GetComponent<AnimShield> ();
						if (sh)
								sh.aktivate = 1;
						CmdCreateBlast (hit.point + hit.normal * 3);
				}
				// hit na mojom lode, dame rpc na odpocet
				if (hit.collider.gameObject.tag == "MainShip") {
						Ship shipp = hit.collider.gameObject.GetComponent<Ship> ();
						AnimShield sh = shipp.ShieldObject.GetComponent<AnimShield> ();
						sh.aktivate = 1; // zasiahnuty
						int rollcrit = UnityEngine.Random.Range (1, 100);
						bool critdmg = false;
						int critChanceToEnemy = 5;
						if (rollcrit < critChanceToEnemy) {
								critdmg = true;
						}
						if (critdmg)
								damage = (short)(damage + damage);
						
						// The same roll also counts against the player's AI bonus; a roll below it
						// cancels all damage.
						int playerAntiCrit = (int)Main.AIValue (3);		// bonus strelcov
						if (rollcrit < playerAntiCrit) {
								Main.AddAIExp (3, 1);
								damage = 0;			// no dmg
						}
						// The player's ship takes damage through an RPC to its owner, so the
						// owner's client applies it.
						hit.collider.gameObject.GetComponent<PhotonView> ().RPC ("take_damage", hit.collider.gameObject.GetComponent<PhotonView> ().owner, damage, hit.point);
				} 
			
		}
		//hp turreta ubude iba ak je nepriatel
		if (strelec == 3 && hit.collider.gameObject.tag == "Enemak") {
				// hitol nepritaela
				Aicka ene = hit.collider.gameObject.GetComponent<Aicka> ();
				AnimShield sh = ene.ShieldObject.GetComponent<AnimShield> ();
				sh.aktivate = 1; // zasiahnuty
				ene.life -= damage;
				CmdCreateBlast (hit.point);
		}
		//hp enemaka ubude, hp players lode ubude loc, hp turreta a fregat friendly ubude loc
		if (strelec == 2) {
						
				//hit main ship - dmg player
				if (hit.collider.gameObject.tag == "MainShip") {
						
						Ship shipp = hit.collider.gameObject.GetComponent<Ship> ();
						AnimShield sh = shipp.ShieldObject.GetComponent<AnimShield> ();
						sh.aktivate = 1; // zasiahnuty
						int rollcrit = UnityEngine.Random.Range (1, 100);
						bool critdmg = false;
						int critChanceToEnemy = 5;
						if (rollcrit < critChanceToEnemy) {
								critdmg = true;
						}
						if (critdmg)
								damage = (short)(damage + damage);
						
						int playerAntiCrit = (int)Main.AIValue (3);		// bonus strelcov
						if (rollcrit < playerAntiCrit) {
								damage = 0;			// no dmg
						}
						hit.collider.gameObject.GetComponent<PhotonView> ().RPC ("take_damage", hit.collider.gameObject.GetComponent<PhotonView> ().owner, damage, hit.point);
				} 
				// hit na spojenej fregate
				if (hit.collider.gameObject.tag == "Friendly") {
						Aicka ene = hit.collider.gameObject.GetComponent<Aicka> ();
						AnimShield sh = ene.ShieldObject.GetComponent<AnimShield> ();
						// A shield at states 2 or 3 is set to 2; only state 0 becomes 1.
						if (sh.aktivate == 2 || sh.aktivate == 3)
								sh.aktivate = 2;
						if (sh.aktivate == 0)
								sh.aktivate = 1;
						ene.life -= damage;
						CmdCreateBlast (hit.point);
				}
				if (hit.collider.gameObject.tag == "Turets") {
						TurretAI turret = hit.collider.gameObject.GetComponent<TurretAI> ();
						turret.life -= damage;
						CmdCreateBlast (hit.point);
				}
		}
}
}
