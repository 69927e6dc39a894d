using UnityEngine;

/// <summary>
/// Marks an engine nozzle (diza1..diza6) on a ship; Ship turns it on and off with its enabled flag.
/// </summary>
public class diza : MonoBehaviour {
}
