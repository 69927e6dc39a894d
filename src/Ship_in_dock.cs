/*
 * Spins the docked ship about its vertical axis and lets a left-button drag turn it while none of
 * the first 31 Main_menu windows is open, with zalrot holding the rotation each drag is measured
 * from.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Ship in dock.
/// </summary>
public class Ship_in_dock : MonoBehaviour
{
		public float RotateSpeed = 30;
		private int dock_stav;
		private Vector3 pos2;
		private Quaternion zalrot;

		void Start ()
		{		
				dock_stav = 3;
		}

		void Update ()
		{		
				
				if (dock_stav == 3) {
						bool noWindowOpen = true;
						for (int i = 0; i < 31; i++) {
								if (Main_menu.WinOpen [i] == true) {
										noWindowOpen = false;
										break;
								}
						}

						if (Input.GetMouseButtonDown (0) && noWindowOpen) {
								Vector3 pos = Input.mousePosition;
								// Maps mouse x to a yaw angle: on a 1000-pixel-wide screen, x =
								// 500 gives 1000 - 0.36 * 500 = 820 degrees.
								pos.x = Screen.width - (360f / Screen.width) * pos.x;
								// Removing the press-time angle here means the held branch below
								// starts from the current rotation without a jump.
								zalrot = zalrot * Quaternion.Euler (0f, -pos.x, 0f);
						}
						if (Input.GetMouseButton (0) && noWindowOpen) {
								Vector3 pos = Input.mousePosition;
								transform.rotation = zalrot;
								pos.x = Screen.width - (360f / Screen.width) * pos.x;
								transform.Rotate (0f, pos.x, 0f);
						}
						else {
								transform.Rotate (0f, RotateSpeed * Time.deltaTime, 0f);
								zalrot = transform.rotation;
						}
						
				}

		}
}
