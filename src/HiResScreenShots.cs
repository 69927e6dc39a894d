/*
 * Saves screenshots as PNG files in a Screenshots folder under Application.dataPath. Pressing S
 * captures the screen at its current resolution. The takeshot coroutine instead renders the main
 * camera at resWidth by resHeight into a render texture, reads the pixels and writes the file,
 * restoring the camera's settings afterwards.
 */
using System.Collections;
using UnityEngine;
using System.IO;
using System;

public class HiResScreenShots : MonoBehaviour {
	
	public int resWidth = 1024; 
	public int resHeight = 1024;
	 
	
	/// <summary>
	/// Builds a name such as screen_1920x1080_ followed by a timestamp with seconds precision. Two
	/// captures within the same second therefore get the same file name.
	/// </summary>
	public static string ScreenShotName(int width, int height) {
		return string.Format("{0}/Screenshots/screen_{1}x{2}_{3}.png", 
		                     Application.dataPath, 
		                     width, height, 
		                     System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}

	void Update () {		
		if (Input.GetKeyDown(KeyCode.S)) {
			// Only this built-in capture is used. It saves at screen resolution.
			Application.CaptureScreenshot(ScreenShotName(Screen.width, Screen.height));
		}
	}
    
    /// <summary>
    /// Waits for the end of the frame so that the normal rendering for this frame has finished
    /// before the camera is redirected.
    /// </summary>
    IEnumerator takeshot() {
        yield return new WaitForEndOfFrame();
        Camera Mcamera = Camera.main;
        int rw = resWidth;
        int rh = resHeight;
	    // get render target
        RenderTexture rt = new RenderTexture(rw, rh, 24);
	    Mcamera.targetTexture = rt;

	    // create screenshot texture
	    Texture2D ss = new Texture2D(rw, rh, TextureFormat.RGB24, false);

	    // set the aspect ratio to the target size
	    float oldAspect = Mcamera.aspect;
	    // Matches the camera aspect to the target size so the image is not stretched. The old
	    // aspect is restored after the read.
	    Mcamera.aspect = (float)rw / rh;
            Mcamera.Render();
	    // ReadPixels copies from whatever render texture is active, so rt has to be made active
	    // between Render and the read.
	    RenderTexture.active = rt;
            ss.ReadPixels(new Rect(0, 0, rw, rh), 0, 0);
	    Mcamera.targetTexture = null;
            RenderTexture.active = null;
	    Mcamera.aspect = oldAspect;

	    // clean up
	    Destroy(rt);

	    byte[] bytes = ss.EncodeToPNG();
	    // The name is built from the fields at this point, so it reports the configured size of
	    // the image.
	    string filename = ScreenShotName(resWidth, resHeight);
	    System.IO.File.WriteAllBytes(filename, bytes);
	    Debug.Log(string.Format("Took screenshot to: {0}", filename));
    }
}
