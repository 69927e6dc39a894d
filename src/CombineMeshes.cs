/*
 * At start, bakes the meshes of this object and its children, each with its world matrix, into one
 * new mesh here, and deactivates the source objects.
 */
using UnityEngine;

[RequireComponent (typeof (MeshRenderer))]
[RequireComponent (typeof (MeshFilter))]
public class CombineMeshes : MonoBehaviour 
{
	void Start () 
	{
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>(); 
		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		for (int i = 0; i < meshFilters.Length; i++) 
		{ 
			combine[i].mesh = meshFilters[i].sharedMesh; 
			combine[i].transform = meshFilters[i].gameObject.transform.localToWorldMatrix;
			meshFilters[i].gameObject.SetActive(false);
		} 
		transform.GetComponent<MeshFilter>().mesh = new Mesh(); 
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		
		// This object was among the sources switched off in the loop.
		transform.gameObject.SetActive(true);
	}
}
