/*
 * Spawns count clones of asteroid as children of this object, at random positions around it and
 * heights up to 1000, each with a random size and spin, then tilts the belt object.
 */
using UnityEngine;

public class Asteroid_belt : MonoBehaviour {
    
    public GameObject asteroid;
    public GameObject belt;
    public int maxDistance = 100;
    public int minDistance = 100;
    public int count = 100;
    public int radius = 100;
    
    void Start () {
        for (int i = 0; i < count; i++)
        {
            // x and z come from two separate random unit-circle points, scaled by 1.5 times a
            // distance between minDistance and maxDistance.
            Vector3 pos = new Vector3(UnityEngine.Random.insideUnitCircle.x, 0, UnityEngine.Random.insideUnitCircle.y) * 1.5f * (minDistance + (maxDistance - minDistance) * UnityEngine.Random.value);
            pos = pos + transform.position;

            GameObject clone;
            clone = (GameObject)UnityEngine.Object.Instantiate(asteroid, pos, Quaternion.identity);
            if (clone != null)
                {
                // The int overload of Random.Range excludes the maximum, so the scale is a whole
                // number from 3 to 9 and RotateSpeed ranges from 15 to 39.
                float scale = UnityEngine.Random.Range(3, 10);
                clone.transform.localScale = new Vector3(scale, scale, scale);
                clone.GetComponent<NewRotateScript>().RotateSpeed = UnityEngine.Random.Range(15, 40);
                clone.transform.parent = transform;
                clone.transform.position = new Vector3(pos.x, pos.y + 1000 * UnityEngine.Random.value, pos.z);
            }
        }
        // Sets only the raw z component of the quaternion to 0.3 and keeps the other three
        // components.
        belt.transform.rotation = new Quaternion(belt.transform.rotation.x, belt.transform.rotation.y, 0.3f, belt.transform.rotation.w);
    }
    
    void Update () {
    
    }
}
