/*
 * Holds inspector-set drop entries (item, value, chance, instant loot) and an active flag.
 */
using UnityEngine;
using System.Xml.Serialization;

public class AAAProcessing : MonoBehaviour {
	[System.Serializable]
	public class Drop {
		public int item_id;
		public int value;
		public int chance;
		public bool instant_loot;
	}
	
	public Drop[] drop;
	public bool isActive = false;
	
}
