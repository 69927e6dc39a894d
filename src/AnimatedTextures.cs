using UnityEngine;

/// <summary>
/// Looping sprite-sheet animation timed from Time.time, not from a start time. All instances with
/// the same fps show the same frame. Defaults cycle 4 cells every 0.4 s.
/// </summary>
public class AnimatedTextures : MonoBehaviour
{
    // number of columns in sprite sheet
    public int colCount = 4;
    // number of rows in sprite sheet
    public int rowCount = 4;
    // number of total total frames
    public int totalCells = 4;
    // number of frames completed per second
    public int fps = 10;
    // ID of the first row containing sprite, e.g. 0
    public int rowNumber = 0;
    // ID of the first column containing sprite, e.g. 2
    public int colNumber = 0;
    private Vector2 offset;
    private Renderer ren;
    private int zalindex = -1;

    void Start()
    {
        ren = GetComponent<Renderer>();
    }

    void Update()
    {
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
    }

    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        int index = (int)(Time.time * fps);
        // repeat when exhausting all cells
        index %= totalCells;

        if (index != zalindex)
        {
            zalindex = index;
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

            ren.material.SetTextureOffset("_MainTex", offset);
            ren.material.SetTextureScale("_MainTex", cellSize);

        }

    }
}
