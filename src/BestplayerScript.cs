/*
 * On each enable, widens its RectTransform by newwidth over about a third of a second, easing
 * linearly from the size captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestplayerScript : MonoBehaviour {

RectTransform rec;
Vector2 baseSize;
Vector2 wideSize;
public float newwidth = 200;
float t = 1;

void Awake(){
rec = GetComponent<RectTransform>();
baseSize = rec.sizeDelta;
}

void OnEnable(){
rec.sizeDelta = baseSize;
wideSize = new Vector2(baseSize.x + newwidth, baseSize.y);
t = 1;
}


void Update () {

t -= 3*Time.deltaTime;
// The frame in which t crosses zero still draws, with Lerp clamping the factor to 1.
if(t + 3*Time.deltaTime > 0){
	rec.sizeDelta = Vector2.Lerp(baseSize, wideSize, 1 - t);
}

}


}
