/*
 * Turns the mesh inside out at start by negating every normal and reversing each triangle's
 * winding. The MeshCollider then uses the flipped mesh. Any collision on this collider sets the
 * shield object's AnimShield to active.
 */
using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour  
{
	public GameObject ShieldObject;
	void Start ()
	{
		MeshFilter filter = GetComponent(typeof (MeshFilter)) as MeshFilter;
		if(filter != null)
		{
			Mesh mesh = filter.mesh;
			Vector3[] normals = mesh.normals;
			for (int i = 0;i<normals.Length;i++)
				normals[i] = -normals[i];
			mesh.normals = normals;
			
			for (int m = 0;m<mesh.subMeshCount;m++)
			{
				int[] triangles = mesh.GetTriangles(m);
				// Swapping the first two indices reverses the winding, so (a, b, c) becomes (b, a,
				// c), and the faces render and collide from the other side.
				for (int i=0;i<triangles.Length;i+=3)
				{
					int temp = triangles[i + 0];
					triangles[i + 0] = triangles[i + 1];
					triangles[i + 1] = temp;
				}
				mesh.SetTriangles(triangles, m);
			}
		}

		// Requires a MeshCollider on the same object; it is given the flipped mesh so collisions
		// match the visible inner surface.
		GetComponent<MeshCollider>().sharedMesh = filter.mesh;
		
	}


	void OnCollisionEnter(Collision col)
	{





		foreach(var contact in col.contacts)
		{
			// Only contacts made by this object's own collider trigger the shield, and each such
			// contact sets aktivate to 1 again.
			if (contact.thisCollider == GetComponent<Collider>())
			{
				AnimShield bscript = ShieldObject.GetComponent<AnimShield>();
				if(bscript)
				{
					bscript.aktivate = 1;
				}
			}
			
		}

	}

}
