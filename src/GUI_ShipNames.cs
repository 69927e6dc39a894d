/*
 * Draws a screen-space marker for the world object `go`. While the object projects inside the
 * screen, the marker sits over it and shows a name, descriptions and lives/shield fill bars. When
 * the object is off screen or behind the camera, the marker becomes a rotated arrow pinned toward
 * the screen edge. `Start` caches child `Text`/`Image` components by fixed child names and colours
 * the marker by `shiptype`. `Update` reprojects the object every frame and copies the public
 * fields into the UI only when they differ from cached copies. A periodic raycast sets the fade
 * level, and the marker claims or releases the shared `Main.isTarget` slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GUI_ShipNames : MonoBehaviour {
	public GameObject go;
	Text te;
	Text te1;
	Text te2;
	public Sprite spr1;
	public Sprite spr2;
	public Image topspr;
	public string namex;
	/// <summary>
	/// Chooses the colour in `Start`: 1 is blue, 2 is red, 20 is black with a half-transparent top
	/// sprite. Values 3 to 19 halve the marker size. Only 1, 2, 7 and 20 can claim the target slot.
	/// </summary>
	public int shiptype;
	public string desc1=string.Empty;
	public string desc2=string.Empty;
	Transform got;
	bool rotset;
	Camera cam;
	
	public bool lives_view;
	public bool shields_view;
	Image im1;
	Image im2;
	Image im3;
	Image im4;

	Image imPodklad;
	RectTransform rc;
	RectTransform gg;
	Vector2 scal;
	Vector2 OriginalPosition;
	Vector2 currentposition;
	Vector3 dp;
	Vector3 ep;
	Vector2 ap;
	float max;
	RectTransform rcPodklad;
	public bool name_view=true;

	public float lives=1f;
	/// <summary>
	/// Cached copies, so a fill amount is written only when `lives` or `shields` changes. Both
	/// start at 1, like the public values, so the fills are untouched until a value moves away from
	/// 1.
	/// </summary>
	float zlives=1f;
	public float shields=1f;
	float zshields=1f;

	/// <summary>
	/// Last applied screen position; the marker is repositioned only when this differs.
	/// </summary>
	Vector2 zalpos=new Vector2(0f,0f);
	/// <summary>
	/// Forces the first `Update` to run the mode setup of whichever branch it enters, whatever
	/// `rotset` holds.
	/// </summary>
	bool firstp=true;
	public bool isAlive=true;//корабль живой?
	/// <summary>
	/// True while this marker holds the shared target slot (`Main.isTarget == 1`).
	/// </summary>
	bool localTarget;

	/// <summary>
	/// Grows by 2 per second and resets past 1, so the visibility raycast runs about twice a
	/// second.
	/// </summary>
	float hittimer;
	float hittarget;

	Image im0;

	/// <summary>
	/// 0 means the ray hit a collider with a different tag, 1 a matching hit at 1000 or more, 2 a
	/// matching hit closer than 1000. It starts equal to `zalisvisible`, so no fade is applied
	/// until the value changes.
	/// </summary>
	byte isvisible=2;
	byte zalisvisible=2;

	int zalshiptype;

	Canvas can;

	Vector2 zaldelta;

	int swidth;
	int sheight;

	public bool AretfactOwner;
	/// <summary>
	/// Toggles every quarter second (`bliktimer` grows 4 per second) while `AretfactOwner` is set,
	/// pulsing the marker's scale.
	/// </summary>
	bool blik;
	float bliktimer;
	Vector3 zalscale;
	bool zalblik=true;
	
	void Start () {
		topspr.enabled=false;
		te=transform.Find("Text1").GetComponent<Text>();
		te1=transform.Find("Text2").GetComponent<Text>();
		te2=transform.Find("Text3").GetComponent<Text>();
		im0=gameObject.GetComponent<Image>();
		zalshiptype=shiptype;
		if(shiptype==1)im0.color=new Color(0f,0.5f,1f,1f);
		if(shiptype==2)im0.color=new Color(1f,0.1f,0.1f,1f);
		if((shiptype==20)){
			im0.color=Color.black;
			topspr.enabled=true;
			topspr.color=new Color(1f,1f,1f,0.5f);
		}
		if(shiptype==3)im0.color=Color.magenta;
		if(shiptype==4)im0.color=Color.cyan;
		if(shiptype==6)im0.color=Color.yellow;
		if(shiptype==7)im0.color=Color.cyan;

		if(shiptype>2&&shiptype<20){
			Vector2 size=GetComponent<RectTransform>().sizeDelta;
			GetComponent<RectTransform>().sizeDelta=size/2f;
		}
		rcPodklad=transform.Find("Podklad").GetComponent<RectTransform>();
		imPodklad=transform.Find("Podklad").GetComponent<Image>();
		rc=gameObject.GetComponent<RectTransform>();
		gg=GameObject.Find("Gui").GetComponent<RectTransform>();

		im1=transform.Find("Image").GetComponent<Image>();
		im2=transform.Find("Lives").GetComponent<Image>();
		if(!lives_view){
			im1.enabled=false;
			im2.enabled=false;
		}
		im3=transform.Find("Image2").GetComponent<Image>();
		im4=transform.Find("Shield").GetComponent<Image>();
		if(!shields_view){
			im3.enabled=false;
			im4.enabled=false;
		}

		if(shiptype<3||shiptype==20){
			imPodklad.color=im0.color;
		}
		te.text=namex;
		Vector2 podkladSize=rcPodklad.sizeDelta;
		// Sizes the backing plate to the name's preferred width plus 5 units of padding.
		podkladSize.x=te.preferredWidth+5f;
		rcPodklad.sizeDelta=podkladSize;

		if(!name_view){
			imPodklad.enabled=false;
			te.enabled=false;
		}

		te1.text=desc1;
		te2.text=desc2;
		cam=Camera.main;
		got=go.transform;
		scal.x=Screen.width/1024f;
		scal.y=Screen.height/768f;
		swidth=Screen.width;
		sheight=Screen.height;
		// Half the GUI root's width; later caps the arrow's distance from the screen centre.
		max=gg.sizeDelta.x/2f;
		rotset=true;
		zalscale=transform.localScale;
	}

	void OnDisable(){
		// Hands the shared target slot back (sets it to 2) if this marker owned it, so another
		// marker can claim it.
		if(Main.isTarget==1){
			if(localTarget){
				Main.isTarget=2;
				localTarget=false;
			}
		}
	}
	void OnDestroy(){
		if(Main.isTarget==1){
			if(localTarget){
				Main.isTarget=2;
			}
		}
	}

	void Update () {
		// Unity's overloaded null check: once the tracked object is destroyed, the marker stops
		// updating.
		if(got){
			if(AretfactOwner){
				bliktimer+=4f*Time.deltaTime;
				if(bliktimer>=1f){
					bliktimer=0;
					blik=!blik;
				}
			}else{
				blik=false;
			}

			if((Screen.width!=swidth)||(Screen.height!=sheight)){
				scal.x=Screen.width/1024f;
				scal.y=Screen.height/768f;
				swidth=Screen.width;
				sheight=Screen.height;
			}
			
			if(Main_menu.game_state!=2){
				this.transform.SetAsFirstSibling();
			}


			if(isAlive){
				Vector3 pos=cam.WorldToScreenPoint(got.position);
				// Requires the point to be in front of the camera and strictly inside the screen
				// rectangle; anything else takes the arrow branch.
				if(pos.z>0&&pos.x>0&&pos.x<Screen.width&&pos.y>0&&pos.y<Screen.height){

					// Scale changes only on a `blik` toggle. On screen the pulse adds 0.05; in the
					// arrow branch it adds 0.4.
					if(zalblik!=blik){
						zalblik=blik;
						if(blik){
							transform.localScale=zalscale + new Vector3(0.05f,0.05f,0.05f);
						}else{
							transform.localScale=zalscale;
						}
					}

					hittimer+=Time.deltaTime*2f;
					bool inBorder = Main_menu.TargetBorder.Contains(pos);
					if(hittimer>1){
						hittimer=0f;
						Ray ray = Camera.main.ScreenPointToRay(pos);
						RaycastHit hit;
						// The ray reaches up to 2000 units and skips layers 0, 12, 13, 17, 18 and
						// 23. If it hits nothing, `isvisible` keeps its previous value.
						int layerMask=~((1 << 0)|(1 << 12)|(1 << 13)|(1 << 17)|(1 << 18)|(1 << 23));
						if (Physics.Raycast (ray, out hit, 2000f, layerMask)){
							if(got.tag!=hit.collider.tag){
								isvisible=0;
							}else{
								if(hit.distance<1000f){
									isvisible=2;
									hittarget=hit.distance;
								}else{
									hittarget=0;
									isvisible=1;
								}
							}
						}
					}

					// While `Main.isTarget` is 1 and owned by another marker, this one cannot take
					// over. It claims the slot only after the owner releases it.
					if(inBorder&&(shiptype==7||shiptype==2||shiptype==20||shiptype==1)&&isvisible!=0){
						if((Main.isTarget==1&&localTarget)||Main.isTarget!=1){
							Main.PosTarget=new Vector2(pos.x,pos.y);
							Main.TargetDistance=hittarget;
							Main.isTarget=1;
							localTarget=true;
						}
					}else{
						if(localTarget){
							Main.isTarget=2;
							localTarget=false;
						}
					}

					// Switching to on-screen mode restores `spr2`, resets the rotation and shows
					// the name plate. Each description is shown only if it is non-empty.
					if(!rotset||firstp){
						firstp=false;
						rotset=true;
						GetComponent<Image>().sprite=spr2;
						topspr.enabled=false;
						rc.rotation=new Quaternion(0f,0f,0f,0f);
						if(name_view){
							imPodklad.enabled=true;
							te.enabled=true;
							if(desc1!=string.Empty){
								te1.enabled=true;
							}
							if(desc2!=string.Empty){
								te2.enabled=true;
							}
						}
					}
					Vector2 screenPos=new Vector2(pos.x,pos.y);
					if(screenPos!=zalpos){
						zalpos=screenPos;
						rc.position=screenPos;
					}

					// A runtime type change recolours only types 1, 2 and 20. Other types keep
					// their previous colour.
					if(zalshiptype!=shiptype){
						zalshiptype=shiptype;
						if(shiptype==1)im0.color=new Color(0f,0.5f,1f,1f);
						if(shiptype==2)im0.color=new Color(1f,0.1f,0.1f,1f);
						if(shiptype==20)im0.color=Color.black;
						if(shiptype<3||shiptype==20){
							imPodklad.color=im0.color;
						}
					}

					if(te.text!=namex){
						te.text=namex;
						Vector2 podkladSize=rcPodklad.sizeDelta;
						podkladSize.x=te.preferredWidth+5f;
						rcPodklad.sizeDelta=podkladSize;
					}
					// A change to `desc1` re-enables both description texts and also refreshes
					// `desc2`.
					if(te1.text!=desc1){
						te1.enabled=true;
						te1.text=desc1;
						te2.enabled=true;
						te2.text=desc2;
					}

					if(lives_view){
						if(!im1.enabled){
							im1.enabled=true;
							im2.enabled=true;
						}
						if(zlives!=lives){
							zlives=lives;
							im2.fillAmount=lives;
						}
					}else{
						if(im1.enabled){
							im1.enabled=false;
							im2.enabled=false;
						}
					}

					if(shields_view){
						if(!im3.enabled){
							im3.enabled=true;
							im4.enabled=true;
						}
						if(zshields!=shields){
							zshields=shields;
							im4.fillAmount=shields;
						}
					}else{
						if(im3.enabled){
							im3.enabled=false;
							im4.enabled=false;
						}
					}

					// Runs only when the level changes. It sets alpha 0.1, 0.5 or 1 on every text
					// and image while keeping their RGB.
					if(zalisvisible!=isvisible){
						zalisvisible=isvisible;
						if(isvisible==0){
							te.color=new Color(te.color.r,te.color.g,te.color.b,0.1f);
							im0.color=new Color(im0.color.r,im0.color.g,im0.color.b,0.1f);
							im1.color=new Color(im1.color.r,im1.color.g,im1.color.b,0.1f);
							im2.color=new Color(im2.color.r,im2.color.g,im2.color.b,0.1f);
							im3.color=new Color(im3.color.r,im3.color.g,im3.color.b,0.1f);
							im4.color=new Color(im4.color.r,im4.color.g,im4.color.b,0.1f);
							imPodklad.color=new Color(imPodklad.color.r,imPodklad.color.g,imPodklad.color.b,0.1f);
						}
						if(isvisible==1){
							te.color=new Color(te.color.r,te.color.g,te.color.b,0.5f);
							im0.color=new Color(im0.color.r,im0.color.g,im0.color.b,0.5f);
							im1.color=new Color(im1.color.r,im1.color.g,im1.color.b,0.5f);
							im2.color=new Color(im2.color.r,im2.color.g,im2.color.b,0.5f);
							im3.color=new Color(im3.color.r,im3.color.g,im3.color.b,0.5f);
							im4.color=new Color(im4.color.r,im4.color.g,im4.color.b,0.5f);
							imPodklad.color=new Color(imPodklad.color.r,imPodklad.color.g,imPodklad.color.b,0.5f);
						}
						if(isvisible==2){
							te.color=new Color(te.color.r,te.color.g,te.color.b,1f);
							im0.color=new Color(im0.color.r,im0.color.g,im0.color.b,1f);
							im1.color=new Color(im1.color.r,im1.color.g,im1.color.b,1f);
							im2.color=new Color(im2.color.r,im2.color.g,im2.color.b,1f);
							im3.color=new Color(im3.color.r,im3.color.g,im3.color.b,1f);
							im4.color=new Color(im4.color.r,im4.color.g,im4.color.b,1f);
							imPodklad.color=new Color(imPodklad.color.r,imPodklad.color.g,imPodklad.color.b,1f);
						}
					}
				}else{

					if(zalblik!=blik){
						zalblik=blik;
						if(blik){
							transform.localScale=zalscale + new Vector3(0.4f,0.4f,0.4f);
						}else{
							transform.localScale=zalscale;
						}
					}

					// Entering arrow mode brings some markers in front of their siblings. In a
					// team battle these are types below 3 that differ from `Main_menu.myTeam`;
					// otherwise they are types below 3 or type 20. The top sprite turns orange
					// when `go` is `Main.zamerany_obj`.
					if(rotset||firstp){
						if(Main_menu.TeamBattle){
							if((Main_menu.myTeam!=shiptype)&&(shiptype<3)){
								this.transform.SetAsLastSibling();
							}
						}else{
							if((shiptype<3)||(shiptype==20)){
								this.transform.SetAsLastSibling();
							}
						}

						firstp=false;
						rotset=false;
						GetComponent<Image>().sprite=spr1;
						if(shiptype==20){
							topspr.enabled=true;
							topspr.color=new Color(1f,1f,1f,0.5f);
						}else{
							topspr.enabled=false;
						}
						if(Main.zamerany_obj!=null){
							if(Main.zamerany_obj==go){
								topspr.enabled=true;
								topspr.color=new Color(1f,0.65f,0f,1f);
							}
						}
						if((te.enabled==true)) te.enabled=false;
						if(te1.enabled==true) te1.enabled=false;
						if(te2.enabled==true) te2.enabled=false;
						imPodklad.enabled=false;

						if(lives_view){
							im1.enabled=false;
							im2.enabled=false;
						}
						if(shields_view){
							im3.enabled=false;
							im4.enabled=false;
						}
					}

					// A point behind the camera projects mirrored, so it is negated to make the
					// arrow point to the correct side.
					if(pos.z<0)pos*=-1;
					Vector2 screenPos=new Vector2(pos.x,pos.y);
					if(screenPos!=zalpos){
						zalpos=screenPos;

						Vector3 screenCenter=(new Vector3(Screen.width,Screen.height,0))/2;
						pos-=screenCenter;
						// After the 90° shift, `cosAngle` equals dy/r and `sinAngle` equals dx/r,
						// so `m` is dy/dx of the offset from the centre.
						float angle=Mathf.Atan2(pos.y,pos.x);
						angle-=90*Mathf.Deg2Rad;
						float cosAngle=Mathf.Cos(angle);
						float sinAngle=-Mathf.Sin(angle);
						pos=screenCenter+new Vector3(sinAngle*150f,cosAngle*150f,0); 
						float m=cosAngle/sinAngle;
						Vector3 bound=screenCenter*0.97f;
						// Places the arrow on the line toward the target at ±0.97 of half the
						// screen height. Example on a 1024x768 screen with the offset (200, 100):
						// m is 0.5, `bound.y` is 372.48, so pos is (744.96, 372.48). With a GUI
						// width of 1024 it is clamped to length 512, about (458, 229).
						if(cosAngle>0){
							pos=new Vector3(bound.y/m,bound.y,0);
						}else{
							pos=new Vector3(-bound.y/m,-bound.y,0);
						}

						pos=Vector3.ClampMagnitude(pos,max);
						rc.anchoredPosition=gg.anchoredPosition+(Vector2)pos;
						// Rotates by the shifted angle. For the example offset that is about
						// 26.57° − 90° = −63.43°.
						rc.rotation=Quaternion.Euler(new Vector3(0,0,angle*Mathf.Rad2Deg));
					}
				}
			}else{
				// A dead ship releases the target slot, and its marker is parked far off the
				// canvas.
				if(Main.isTarget==1){
					if(localTarget){
						Main.isTarget=2;
						localTarget=false;
					}
				}

				rc.anchoredPosition=new Vector3(10000,10000,0);
			}
		}
	}
}
