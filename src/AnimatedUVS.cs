/*
 * Scrolls one texture of the material selected by materialIndex at uvAnimationRate per second,
 * writing the offset only while the renderer is enabled.
 */
using UnityEngine;


public class AnimatedUVS : MonoBehaviour
{
    public Vector2 uvAnimationRate = new Vector2(1.0f,1.0f);
    public string textureName = "_MainTex";

    Vector2 uvOffset = Vector2.up;
    public int materialIndex = 0;

    void  LateUpdate ()
    {
        uvOffset += (uvAnimationRate * Time.deltaTime);
        if ( GetComponent<Renderer>().enabled)
        {
            GetComponent<Renderer>().materials[materialIndex].SetTextureOffset (textureName, uvOffset);
        }
    }
}
