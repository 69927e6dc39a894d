using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sprite-sheet animation on a RawImage material. It also serves portrait sheets (drzka) and
/// one-shot effects that switch themselves off (deaktivovat).
/// </summary>
public class Anim2 : MonoBehaviour
{
    public bool drzka;
    public int drzka_num;
    public Material[] mat;
    private RawImage raw;

    // number of columns in sprite sheet
    public int colCount = 8;
    // number of rows in sprite sheet
    public int rowCount = 2;
    // number of total total frames
    public int totalCells = 18;
    // number of frames completed per second
    public int fps = 18;
    // ID of the first row containing sprite, e.g. 0
    public int rowNumber=0;
    // ID of the first column containing sprite, e.g. 2
    public int colNumber=0;
    // should the animation loop, or play once and stop
    public bool loopAnim;
    public bool deaktivovat;
    private bool playAnim;
    private float timexPrefix;
    private Vector2 offset;
    private int zalindex = -1;
    private bool ani;



    /// <summary>
    /// Releases the shared Main.Anim2text claim so another instance can take over the animation.
    /// </summary>
    private void OnDisable()
    {
        if (ani)
        {
            ani = false;
            Main.Anim2text = false;
        }
    }
    void Start()
    {
        raw = GetComponent<RawImage>();
        if (drzka)
        {
            // Four portraits per sheet, four rows each. Numbers 1 to 4 use mat[0], 5 to 8 use
            // mat[1], 9 and up use mat[2]. Example: drzka_num 6 gives mat[1], rowNumber 4. Each
            // portrait draws on its own copy, so its offsets move no other portrait of the sheet.
            if (drzka_num < 5)
            {
                raw.material = new Material(mat[0]);
                rowNumber = (drzka_num-1) * 4;
            }
            if (drzka_num > 4 && drzka_num < 9)
            {
                raw.material = new Material(mat[1]);
                rowNumber = (drzka_num - 5) * 4;
            }

            if (drzka_num > 8)
            {
                raw.material = new Material(mat[2]);
                rowNumber = (drzka_num - 9) * 4;
            }

        }
        playAnim = loopAnim;
        StartAnim();
    }

    public void StartAnim()
    {
        playAnim = true;
        timexPrefix = Time.time;
    }
    private void OnEnable()
    {
        // Only self-deactivating instances restart timing on re-enable, so they replay from frame
        // 0 each time.
        if (deaktivovat)
        {
            playAnim = true;
            timexPrefix = Time.time;
        }
    }

    void Update()
    {
        if (drzka)
        {
            if (playAnim )
            {
                SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
            }
        }
        else
        {
        }

        if (deaktivovat && playAnim)
        {
            SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);

        }

        // One instance claims the static flag and keeps animating through it while holding it.
        // Others only animate through the drzka or deaktivovat paths.
        if (!Main.Anim2text || ani)
        {
            Main.Anim2text = true;
            ani = true;
            if (playAnim)
            {
                SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
            }
        }

    }

    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // Frame counts from StartAnim. Example: fps 18, 0.5 s elapsed gives index 9.
        int index = (int)((Time.time - timexPrefix) * fps);
        // repeat when exhausting all cells; a play-once animation holds its last cell, even
        // when a slow frame skips past it
        if (loopAnim == false && index >= totalCells) index = totalCells - 1;
        index %= totalCells;

        if (index != zalindex)
        {
            zalindex = index;

            // Play-once mode ends on the last cell: deactivated if deaktivovat is set, destroyed
            // otherwise.
            if ((loopAnim == false) && (index >= totalCells - 1))
            {
                playAnim = false;
                if (deaktivovat)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    Destroy(gameObject);
                }
            }
            //zistíme veľkosť
            float scaleX = 1.0f / colCount;
            float scaleY = 1.0f / rowCount;
            Vector2 cellSize = new Vector2(scaleX, scaleY);

            int uIndex = index % colCount;
            int vIndex = index / colCount;

            //hľadáme správnu pozíciu
            float offsetX = (uIndex + colNumber) * cellSize.x;
            float offsetY = 1.0f - cellSize.y - (vIndex + rowNumber) * cellSize.y;
            Vector2 offset = new Vector2(offsetX, offsetY);

            raw.material.SetTextureOffset("_MainTex", offset);
            raw.material.SetTextureScale("_MainTex", cellSize);

        }

    }
}
