/*
 * Holds two inspector-set arrays, NameNum and jumpObjects. No logic runs here.
 */
using UnityEngine;

public class JumpLists : MonoBehaviour {
public int[] NameNum;
public GameObject[] jumpObjects;

}
