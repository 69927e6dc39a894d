/*
 * Drives one AI ship through waypoint patrol, idle, straight flight or combat, chosen by state,
 * and handles its death. In combat it re-picks the nearest valid target once per second, turns
 * toward it, fires both guns when it is inside the view cone, and breaks off to a random point
 * when too close or on touching the target. When life reaches zero it awards experience, credits
 * quest items or adds drops to Main_menu.Loot, spawns pooled effects and deactivates itself. A
 * Canvas marker built from the marker prefab follows the ship while it is detected.
 */
using UnityEngine;
using System.Collections;

public class Aicka : MonoBehaviour
{
	public GameObject marker;
	public int ship_type;

	GameObject atacheditem;

	public bool detected;
	public int identifi;

	public int life;

	public float speed;
	public int state;
	bool idluje;

	public GameObject strelaPrefab;
	GameObject atachedstrela;
	GameObject atachedstrela2;
	public Transform _L;
	public Transform _R;
	float nextFireTime;

	public Transform[] points;
	int point_num;

	Vector3 new_point;
	bool manever;

	public GameObject ShieldObject;

	public float fireRate = 1f;

	public bool ready1=true;
	public bool ready2=true;

	public float fieldOfViewAngle = 30f;

	//AI - Attack
	public Transform Target;
	public Collider[] Targets;
	public bool Aiming;
	private float damping = 0.6f;
	public float idle = 3f;
	public bool Loop_points=true;

	bool ismarker;

	public LayerMask _layermask;

	bool lview;
	GUI_ShipNames gui_sn;
	public short average_damage = 20;

	/// <summary>
	/// Starting life; the health bar fraction is only written once life differs from it.
	/// </summary>
	int zallife;
	int maxlife;
	/// <summary>
	/// Seconds until the next target search; it starts at 0, so the first combat frame searches at
	/// once.
	/// </summary>
	float newcalc;
	public float Range = 1500f;

	public int expa = 10;

	[PunRPC]
	public void take_damage(short amount, Vector3 hitpoint, byte hittype, byte dmginfo, int id)
	{
		// Returns early when game_state is 7; otherwise life is not changed here.
		if (Main_menu.game_state == 7) return;
		
		farba = dmginfo;
		
		// The lowest two bits of hittype select the hit type; only type 0 spawns the vybuchPrefab
		// entry indexed by dmginfo.
		byte typestrely = Decombine2222(hittype,3);
		
		if(typestrely==0)
		{
			Instantiate(vybuchPrefab[farba], hitpoint, Quaternion.identity);
		}
	}
	
	void Marker()
	{
		atacheditem=null;

		atacheditem = (GameObject) Instantiate(marker, new Vector3(0,0,0), Quaternion.identity);

		if(atacheditem)
		{
			atacheditem.transform.SetParent(GameObject.Find("Canvas").transform, false);
			atacheditem.transform.SetAsFirstSibling();

			gui_sn = atacheditem.GetComponent<GUI_ShipNames>();

			gui_sn.namex = transform.name;
			gui_sn.shiptype = ship_type;
			gui_sn.go = gameObject;
			gui_sn.lives_view = false;
			lview=false;
		}
	}

	void OnEnable()
	{
		// ismarker is set even when the demo suppresses the marker, so Update will not create one
		// later either.
		if(detected && !ismarker)
		{
			ismarker=true;

			if(Demo.Demo_start==0)
			{
				Marker();
			}
		}
	}

	void OnDisable()
	{
		if(ismarker)
		{
			ismarker=false;
			Object.DestroyObject(atacheditem);
		}
	}

	void Start()
	{
		zallife = life;
		maxlife = life;
	}

	void EnemyFireStart()
	{
		// The counter reaches 1 after about 1/fireRate seconds, e.g. fireRate 2 fires every 0.5 s;
		// resetting to 0 discards any excess.
		nextFireTime += fireRate * Time.deltaTime;

		if(nextFireTime >= 1){

				if(ready1)
				{
					atachedstrela = Main.strela3Shot.GetPooledObject();
					atachedstrela.transform.position = _L.position;
					atachedstrela.transform.rotation = _L.rotation;
					atachedstrela.SetActive(true);
				}

				if(atachedstrela!=null)
				{
					Strela_local strelalocal = atachedstrela.GetComponent<Strela_local>();
					// Each shot is tagged with strelec 2 and carries average_damage.
					strelalocal.strelec = 2;
					strelalocal.damage = average_damage;
					
					Vector3 turretDir;
					
					turretDir = _L.TransformDirection(Vector3.forward);
					
					atachedstrela.transform.LookAt(turretDir * 1000000);
				}
			
				if(ready2)
				{
					atachedstrela2 = Main.strela3Shot.GetPooledObject();
					atachedstrela2.transform.position = _R.position;
					atachedstrela2.transform.rotation = _R.rotation;
					atachedstrela2.SetActive(true);
				}
			
				if(atachedstrela2!=null)
				{
					Strela_local strelalocal = atachedstrela2.GetComponent<Strela_local>();
					strelalocal.strelec = 2;
					strelalocal.damage = average_damage;
					
					Vector3 turretDir;
					
					turretDir = _R.TransformDirection(Vector3.forward);
					
					atachedstrela2.transform.LookAt(turretDir * 1000000);
				}

			nextFireTime = 0;
		}
	}

	void Update()
	{
		if(life<=0)
		{
			//Destroy
			GameObject expblast = Main.endBlast.GetPooledObject();
			expblast.transform.position = transform.position;
			expblast.SetActive(true);

			Main.addtext = "You gained "+expa+" experience points.";

			AAAProcessing AAA = gameObject.GetComponent<AAAProcessing>();
			if(AAA)
			{
				int newid=0;
				int newval=0;

				for(int i=0; i<AAA.drop.Length; i++)
				{
					if(AAA.drop[i].instant_loot)
					{
						// Instant-loot items go straight to quest progress. QuestRequirement gives
						// the needed item and current/required counts, e.g. 3 of 5 with a drop
						// value of 2 reaches 5 and sets the quest to state 2.
						int questid = Main_menu.QuestFromItem(AAA.drop[i].item_id);
						if(questid!=0)
						{
							int numero=0;
							int numerox=0;
							int itemid = Main_menu.QuestRequirement(questid, out numero, out numerox);
							
							if(numero<numerox)
							{
								numero += AAA.drop[i].value;
								Main.addtext_proggress = Main_menu.DSC.GetText(Main_menu.item[itemid].name)+": "+numero+" / "+numerox;
								Main_menu.PD.Item(itemid,Main_menu.PD.Item(itemid) + AAA.drop[i].value);
								
								if(numero>=numerox)	Main_menu.PD.Quest(questid,2);
							}
						}
					}
					else
					{
						newid = AAA.drop[i].item_id;
						// Random.Range with ints excludes the upper bound, hence the +1: value 5
						// gives 1 to 5, and value 1 always gives 1.
						newval = Random.Range (1,AAA.drop[i].value+1);
						
						bool newx=false;
						// A stockable item adds to every Loot row that already has its id;
						// otherwise a new row is appended at Loot_size with id, durability, amount
						// and rank in rows 0 to 3.
						for(int l=0; l<Main_menu.Loot_size; l++)
						{
							if(Main_menu.Loot[0,l]==newid && Main_menu.item[newid].stockable)
							{
								newx=true;
								Main_menu.Loot[2,l] += newval;
							}
						}
						if(newx==false)
						{
							Main_menu.Loot[0,Main_menu.Loot_size]=newid;
							Main_menu.Loot[1,Main_menu.Loot_size]=Main_menu.item[newid].durability;
							Main_menu.Loot[2,Main_menu.Loot_size]=newval;
							Main_menu.Loot[3,Main_menu.Loot_size]=Main_menu.item[newid].rank;
							Main_menu.Loot_size++;
						}
					}
				}
			}

			Main_menu.p_exp += expa;
			Main.VypisExp(transform.position, expa);

			// Loot_size counts all pending loot, so a loot pickup also spawns after kills that
			// dropped nothing new.
			if(Main_menu.Loot_size>0)
			{
				GameObject lootspawn = Main.lootpooler.GetPooledObject();
				lootspawn.transform.position = transform.position;
				lootspawn.SetActive(true);
			}

			// The marker is removed here, so the OnDisable that follows finds ismarker false and
			// does nothing.
			if(ismarker)
			{
				ismarker=false;
				Object.DestroyObject(atacheditem);
			}

			gameObject.SetActive(false);
		}
		else
		{
			if(detected && !ismarker)
			{
				ismarker=true;
				Marker();
			}

			// States: 1 flies to the current waypoint, 2 waits there, 20 flies straight ahead, 10
			// fights; 0 does nothing.
			if(state != 0)
			{
				if(state==1)
				{
					Quaternion pointer = Quaternion.LookRotation(points[point_num].position - transform.position);
					
					if (transform.rotation != pointer)
					{
						transform.rotation = Quaternion.Slerp(transform.rotation, pointer, Time.deltaTime * damping);
					}
					
					MoveToDestination1();
				}
				
				if(state==2)
				{
					if(!idluje) StartCoroutine(Idluj1());
				}
				
				if(state==20) 
				{
					transform.Translate(Vector3.forward * (speed * Time.deltaTime));
				}
				
				if(state==10)
				{
					if(atacheditem)
					{
						float dista = Vector3.Distance(transform.position, Main.main_ship.transform.position);
						
						// The bar shows life as a fraction of maxlife, e.g. 30 of 120 gives 0.25,
						// and becomes visible once within 1500 units of the main ship.
						if(life!=zallife) gui_sn.lives = ((1f / maxlife) * life);
						
						if(dista<1500f && !lview)
						{
							gui_sn.lives_view = true;
							lview=true;
						}
					}

					if(!manever)
					{
						newcalc -= Time.deltaTime*1f;
						if(newcalc<=0)
						{
							newcalc=1f;

							// Target is reset to this ship as the "no target" marker that
							// DetermineTargets replaces with the first valid candidate.
							Target = transform;
							FindTargets();
							DetermineTargets();

							if(atacheditem) gui_sn.namex = transform.name+" > "+Target.name;
						}

						Quaternion lookrot = Quaternion.LookRotation(Target.position - transform.position);
						transform.rotation = Quaternion.Slerp(transform.rotation, lookrot, Time.deltaTime * damping * 2);
						
						AttackMove(Target.position);
						
						Vector3 direction = Target.position - transform.position;
						float angle = Vector3.Angle(direction, transform.forward*1000000);
						
						// fieldOfViewAngle is the full cone, so the default 30 fires only when the
						// target is within 15 degrees of forward.
						if(angle < fieldOfViewAngle * 0.5f && Aiming)
						{
							EnemyFireStart();
						}
					}
					else
					{
						if(atacheditem) gui_sn.namex = transform.name+" > Manever";

						Quaternion lookrot = Quaternion.LookRotation(new_point - transform.position);
						transform.rotation = Quaternion.Slerp(transform.rotation, lookrot, Time.deltaTime * damping * 2);

						NewPointMove(new_point);
					}
				}
			}
		}
	}

	void AttackMove(Vector3 destination)
	{
		Vector3 direction = destination-transform.position;
		// Within 30.5 units of the target the ship picks a point offset 50 to 200 units on each
		// axis, since the loops reject smaller values, and maneuvers there for at most 5 s.
		if(direction.magnitude < 30.5f)
		{
			Vector3 paksize = new Vector3(0,0,0);

			while(Mathf.Abs(paksize.x)<50) paksize.x=Random.Range(-200,200);
			while(Mathf.Abs(paksize.y)<50) paksize.y=Random.Range(-200,200);
			while(Mathf.Abs(paksize.z)<50) paksize.z=Random.Range(-200,200);
		
			new_point = new Vector3(transform.position.x+paksize.x,transform.position.y+paksize.y,transform.position.z+paksize.z);
			
			manever=true;
			StartCoroutine("StopManever");
		}
		
		// The ship always moves forward at speed; steering comes only from the rotation set in
		// Update.
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	void NewPointMove(Vector3 destination)
	{
		Vector3 direction = destination-transform.position;
		// Reaching within 5.5 units ends the maneuver and cancels the 5 s timeout, which was
		// started by name so it can be stopped by name.
		if(direction.magnitude < 5.5f)
		{
			manever=false;
			StopCoroutine("StopManever");
		}
		
		// The ship flies 10 units per second faster while maneuvering.
		transform.Translate(Vector3.forward * (speed+10f) * Time.deltaTime);
	}

	IEnumerator StopManever() 
	{
		// Ends a maneuver after 5 s even if the point was never reached.
		yield return new WaitForSeconds(5f);
		manever=false;
	}

	void MoveToDestination1()
	{
		Vector3 direction = points[point_num].position-transform.position;
		// Height is ignored, so only horizontal distance below 0.5 counts as arrival.
		direction.y = 0;
		
		if(direction.magnitude < 0.5f)
		{
			state=2;
		}
		else
		{
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}
	
	IEnumerator Idluj1()
	{
		// The flag stops Update from starting a second wait while this one is running.
		idluje = true;

		yield return new WaitForSeconds(idle);
		// The advance happens only if state is still 2 after the wait, so a state change during
		// the wait cancels it.
		if(state == 2)
		{
			// Flies on to the next waypoint; after the last one it loops back to point 0 or is
			// destroyed.
			if (points.Length-1 > point_num) { point_num++; state=1; }
			else
			{
				if(Loop_points)
				{
					point_num=0;
					state=1;
				}
				else
				{
					//Destroy
					Object.DestroyObject(gameObject);
				}
			}
		}

		idluje = false;
	}

	void DetermineTargets()
	{
		Aiming = false;

		// Only ship_type 2 ever picks targets; for other types Aiming stays false and Target stays
		// itself.
		if(ship_type==2)
		if(Targets.Length>0)
		{
			for (int i = 0; i < Targets.Length; i++)
			{
				bool detect = false;

				if(Targets[i].tag=="MainShip")
				{
					detect=true;
				}

				// Any TurretAI counts as hostile; otherwise AddMarker or Aicka objects count
				// unless their ship_type is also 2, and the MainShip tag always counts.
				if(Targets[i].transform.GetComponent<TurretAI>())
				{
					detect=true;
				}
				else
				{
					if(Targets[i].transform.GetComponent<AddMarker>())
					{
						if(Targets[i].transform.GetComponent<AddMarker>().ship_type!=2)
						{
							detect=true;
						}
					}

					if(Targets[i].transform.GetComponent<Aicka>())
					{
						if(Targets[i].transform.GetComponent<Aicka>().ship_type!=2)
						{
							detect=true;
						}
					}
				}

				if(detect)
				{
					Aiming = true;
					
					if(Target==transform)
					{
						Target = Targets[i].transform;
					}
					else
					{
						// The nearest valid candidate wins; on equal distance the later one in
						// Targets replaces the earlier.
						if (Vector3.Distance(Targets[i].transform.position,transform.position) <= Vector3.Distance(Target.position,transform.position))
						{
							Target = Targets[i].transform;
						}
					}
				}
			}
		}
	}
	
	void FindTargets()
	{
		// Only colliders on _layermask within Range are considered.
		Targets = Physics.OverlapSphere(transform.position, Range, _layermask);
	}

	void OnCollisionEnter(Collision col) 
	{
		if(state==10)
		{
			foreach (ContactPoint contact in col.contacts) 
			{
				GameObject hit = contact.otherCollider.gameObject;
				
				if(hit.transform == Target)
				{
					// The escape point is pushed out along the contact normal, e.g. normal (0,1,0)
					// raises it 350 to 600 units above the contact.
					Vector3 paksize = contact.point+(contact.normal * Random.Range(250f,350f));
					paksize.x += contact.normal.x * Random.Range(100f,250f);
					paksize.y += contact.normal.y * Random.Range(100f,250f);
					paksize.z += contact.normal.z * Random.Range(100f,250f);
					
					new_point = paksize;
					
					manever=true;
					StartCoroutine("StopManever");
				}
			}
		}
	}

	byte farba;
	public GameObject[] vybuchPrefab;


	/// <summary>
	/// Packs four 2-bit values with b1 in the top bits, e.g. (1,2,3,0) gives 64+32+12+0 = 108;
	/// values above 3 spill into neighbouring fields.
	/// </summary>
	static byte Combine2222(byte b1, byte b2, byte b3, byte b4)
	{
		return (byte)((b1 << 6) + (b2 << 4) + (b3 << 2) + b4);
	}	

	static byte Decombine2222(byte b, byte ord)
	{
		// ord 3 reads bits 0-1, 2 reads bits 2-3, 1 reads bits 4-5, and any other ord the top two
		// bits, e.g. 108 with ord 2 gives 3.
		if(ord==3) return (byte)((b & 3));
		if(ord==2) return (byte)(((b & 12) >> 2));
		if(ord==1) return (byte)(((b & 48) >> 4));

		return (byte)(b >> 6);
	}
}
