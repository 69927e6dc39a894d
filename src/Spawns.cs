/*
 * Holds inspector-assigned spawn transforms for both teams, general spawns, bonuses and flags,
 * plus turret objects.
 */
using UnityEngine;

/// <summary>
/// Spawns.
/// </summary>
public class Spawns : MonoBehaviour 
{
    public Transform[] Team1spawnPoint;
    public Transform[] Team2spawnPoint;
    public Transform[] spawnPoint;
    public Transform[] spawnBonus;
	public GameObject[] spawnTurrets;
	public Transform[] spawnFlags;
	

}
