/*
 * Holds sprite-sheet settings and a cached renderer; SetSpriteAnimation shows one cell of the
 * sheet by setting the material's texture scale to one cell and its offset to that cell's
 * position, while Update returns early when the renderer is disabled.
 */
using UnityEngine;

public class Anim : MonoBehaviour {
    public int progress_num;
    public bool isWeapon;
    public int EnergyCost;
		 // number of columns in sprite sheet
    public int colCount = 16;
    private Renderer ren;
    public float _speed = 1.0f;
    // number of rows in sprite sheet
    public int rowCount = 1;
    // number of total total frames
    public int totalCells = 18;
    // number of frames completed per second
    public int fps = 18;
    public int _loaded = 0;
    public int rowNumber = 0;
    public int colNumber = 0;

    public bool loopAnim = true;
    private Vector2 offset;
    private int zalindex = -1;

	void Start () {
        ren = GetComponent<Renderer>();
    }

    void Update () {
        if (!ren.enabled) return;
    }

    private void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int index)
    {
        // Wraps the index into the sheet, and a repeated index skips the material writes. Example:
        // colCount 16, rowCount 1, totalCells 18, index 20 gives cell 2, so offset x is 2/16 =
        // 0.125.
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
            // Texture y runs upward, so row 0 sits at the top: offsetY is 1 minus one cell height
            // minus the rows above.
            float offsetY = 1.0f - cellSize.y - (vIndex + rowNumber) * cellSize.y;
            Vector2 offset = new Vector2(offsetX, offsetY);

            ren.material.SetTextureOffset("_MainTex", offset);
            ren.material.SetTextureScale("_MainTex", cellSize);


        }
    }
}
