using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Widens the panel by newwidth over about 1/3 s (t falls 3 per second) each time it is enabled.
/// </summary>
public class BestplayerScript : MonoBehaviour {

RectTransform rec;
Vector2 he;
Vector2 he2;
public float newwidth = 200;
float t = 1;

void Awake(){
rec = GetComponent<RectTransform>();
// The base size is captured once, so every enable restarts from it.
he = rec.sizeDelta;
}

void OnEnable(){
rec.sizeDelta = he;
he2 = new Vector2(he.x + newwidth, he.y);
t = 1;
}


void Update () {

t -= 3*Time.deltaTime;
if(t + 3*Time.deltaTime > 0){
	rec.sizeDelta = Vector2.Lerp(he, he2, 1 - t);
}

}


}
