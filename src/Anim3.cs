using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sprite-sheet animation that moves the RawImage uvRect instead of the material, so a shared
/// material is never modified.
/// </summary>
public class Anim3 : MonoBehaviour
{
    // number of columns in sprite sheet
    public int colCount = 8;
    // number of rows in sprite sheet
    public int rowCount = 2;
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
    private bool playAnim;
    private float timexPrefix;
    private Vector2 offset;
    private int zalindex = -1;
    private RawImage raw;

    void OnDisable()
    {

    }

    void Start()
    {
        raw = GetComponent<RawImage>();
    }

    /// <summary>
    /// Every enable replays from frame 0. Resetting zalindex makes the first cell draw even if it
    /// matches the last one shown.
    /// </summary>
    private void OnEnable()
    {
        playAnim = true;
        timexPrefix = Time.time;
        zalindex = -1;
    }

    void Update()
    {
        if (playAnim)
        {
            SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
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

            if ((loopAnim == false) && (index >= totalCells - 1))
            {
                playAnim = false;
                // Deactivates on the last cell but still draws that cell below in the same call.
                gameObject.SetActive(false);
            }

           

            float scaleX = 1.0f / colCount;
            float scaleY = 1.0f / rowCount;
            Vector2 cellSize = new Vector2(scaleX, scaleY);

            int uIndex = index % colCount;
            int vIndex = index / colCount;

            float offsetX = (uIndex + colNumber) * cellSize.x;
            float offsetY = 1.0f - cellSize.y - (vIndex + rowNumber) * cellSize.y;
            raw.uvRect = new Rect(offsetX, offsetY, cellSize.x, cellSize.y);
        }
    }
}
