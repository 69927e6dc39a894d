/*
 * Plays an explosion sprite sheet on its renderer each time the object is enabled. On the first
 * enable it caches components, picks a random size for itself and the child flash Zablesk, and
 * picks a random sound pitch. In blaster mode it also plays the sound, fades the light and shrinks
 * the flash, and deactivates the object once the sheet has finished and the sound has stopped.
 * Main.bumtime, indexed by numboom, lets only one explosion of a given numboom start within the
 * same instant.
 */
using UnityEngine;

public class AnimBoom : MonoBehaviour
{
    // number of columns in sprite sheet
    public int colCount = 6;
    // number of rows in sprite sheet
    public int rowCount = 3;
    // number of total total frames
    public int totalCells = 18;
    // number of frames completed per second
    public int fps = 18;
    // ID of the first row containing sprite, e.g. 0
    public int rowNumber = 0;
    // ID of the first column containing sprite, e.g. 2
    public int colNumber = 0;
    // should the animation loop, or play once and stop
    public bool loopAnim;
    public bool blaster;
    private bool playAnim;
    private float timexPrefix;
    /// <summary>
    /// Lower and upper bounds of the random uniform scale picked on the first enable.
    /// </summary>
    public UnityEngine.Vector2 size = new UnityEngine.Vector2(6, 18);
    private Vector2 offset;
    private int zalindex = -1;
    private float i = 2;
    private Light lightx;
    /// <summary>
    /// Divisor that turns the remaining light intensity into the flash scale.
    /// </summary>
    public float z = 1;
    private float zali;
    private AudioSource audioBlast;
    private bool firstrun = true;
    private Transform tra;
    private Renderer ren;
    public int numboom;


    void OnEnable()
    {
        // Time.time does not change within a frame, so a second explosion with the same numboom
        // enabled in that frame deactivates itself at once.
        if ((Time.time - Main.bumtime[numboom]) < 0.001f)
        {
            Destroy();
            return;
        }
        Main.bumtime[numboom] = Time.time;
        if (firstrun)
        {
            firstrun = false;
            ren = GetComponent<Renderer>();
            tra = transform.Find("Zablesk").gameObject.GetComponent<Renderer>().transform;
            Vector3 scale = transform.localScale;
            // Scale is drawn once, between size.x and size.y (6 to 18 by default), and reused on
            // later enables.
            scale.x = UnityEngine.Random.Range(size.x, size.y);
            scale.y = scale.x;
            transform.localScale = scale;
            tra.localScale = scale;
            lightx = this.GetComponent<Light>();
            i = lightx.intensity;
            zali = i;
            AudioSource[] audioSources = GetComponents<AudioSource>();
            audioBlast = audioSources[0];
            // Pitch ranges from 1.0 to 1.5.
            audioBlast.pitch = UnityEngine.Random.Range(100f, 150f) / 100f;
        }

        StartAnim(); 
    }

    /// <summary>
    /// Deactivates rather than destroys, so a later OnEnable can play the explosion again.
    /// </summary>
    void Destroy()
    {
        gameObject.SetActive(false);
    }

    void OnDisable() { }

    public void StartAnim()
    {
        playAnim = true;
        timexPrefix = Time.time;
        if (blaster)
        {
            // Restores the starting light intensity before each replay.
            i = zali;
            if (Main_menu.Setting_sounds) audioBlast.Play();
        }

    }

    void Update()
    {
        if (playAnim)
        {
            SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
        }

        if ((!playAnim) && blaster)
        {
            if (!audioBlast.isPlaying) Destroy();
        }

        if (blaster)
        {
            // Intensity falls by its starting value each second, so it reaches zero after one
            // second. Example: zali 8, z 1: after 0.5 s, i is 4 and the flash scale is 4.
            i -= Time.deltaTime * zali;
            if (i > 0)
            {
                lightx.intensity = i;
                float geta = (i / z);
                tra.localScale = new UnityEngine.Vector3(geta, geta, geta);
            }
        }
    }

    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        int index = (int)((Time.time - timexPrefix) * fps);
        // repeat when exhausting all cells; a play-once animation holds its last cell, even
        // when a slow frame skips past it
        if (loopAnim == false && index >= totalCells) index = totalCells - 1;
        index %= totalCells;

        if (index != zalindex)
        {
            zalindex = index;

            // Outside blaster mode, a play-once animation stops here and keeps showing its last
            // cell.
            if ((loopAnim == false) && (index >= totalCells - 1))
            {
                playAnim = false;
            }

            //zistíme veľkosť
            float scaleX = 1.0f / colCount;
            float scaleY = 1.0f / rowCount;
            Vector2 cellSize = new Vector2(scaleX, scaleY);

            int uIndex = index % colCount;
            int vIndex = index / colCount;

            //hľadáme správnu pozíciu
            float offsetX = (uIndex + colNumber) * cellSize.x;
            // Example with a 6 by 3 sheet at 18 fps: at 0.5 s the index is 9, so uIndex is 3 and
            // vIndex is 1, giving offset (0.5, 1/3).
            float offsetY = 1.0f - cellSize.y - (vIndex + rowNumber) * cellSize.y;
            Vector2 offset = new Vector2(offsetX, offsetY);

            ren.material.SetTextureOffset("_MainTex", offset);
            ren.material.SetTextureScale("_MainTex", cellSize);

        }

    }
}
