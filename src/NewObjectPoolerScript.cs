using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object counts as free while inactive in the hierarchy. Callers activate it to use it and
/// deactivate it to hand it back.
/// </summary>
public class NewObjectPoolerScript : MonoBehaviour
{
	public GameObject pooledObject;
    public int pooledAmount = 20;
    public bool willGrow = true;
    private List<GameObject> pooledObjects;
    void Start()
    {
		// fill the list called pooledObjects with the amount specified with the inspector editable variable "pooledAmount"
		pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            // set it as inactive to be more performance effective (especially with animations, sound, etc.)
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }
    
    public void ChangeColor(Color newcolor)
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
			// sharedMaterial changes the material asset itself, so every renderer sharing it
			// changes too.
			pooledObjects[i].GetComponent<Renderer>().sharedMaterial.SetColor("_Color", newcolor);
		}
    }

    // if there is an inactive gameobject pooled return it for reuse, otherwise if - if the willGrow variable is true, a new one will be added to the pool and return)(if it's false it will return nothing)
    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
            return obj;
        }

        // Reached only when willGrow is false and every pooled object is active.
        return null;
    }
}
