// Stand-in for the camera image-effect assets (Unity's standard image effects Fisheye, Grayscale and
// SunShafts, and the BloomPro asset): camera components that keep the fields the scripts set; nothing
// is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Fisheye : MonoBehaviour
	{
		public float strengthX = 0.05f;
		public float strengthY = 0.05f;
	}

	public class Grayscale : MonoBehaviour { }

	public class SunShafts : MonoBehaviour { }
}

public class BloomPro : MonoBehaviour { }
