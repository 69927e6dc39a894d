/*
 * Places a clickable 3D button at startup against the screen edges seen by the camera tagged
 * "3DG", with the layout chosen by button_num, and, when setbutton is set, shows the first cell of
 * a two-cell texture. Buttons 80 and 81 step Main_menu.p_ship down and up when clicked. Update
 * shows or hides them each frame from p_ship and Main_menu.game_state, so in game_state 0 the
 * steps stop at 1 and at 3. With UpDown set, a click shrinks the button and a coroutine restores
 * the scale captured in Start 0.1 s later.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;
public class Weapon_button : MonoBehaviour
{
    /// <summary>
    /// Picks the start layout and the ship-step behaviour; Start handles 1 to 8, 10, 80 and 81.
    /// </summary>
    public int button_num;
    public float plusminus;
    private int zalstav = 0;
    private int stav = 1;
    public bool setbutton = true;
    private Vector3 vpos;
    private Vector3 vpos2;
    private float ftime;
    public int num;
    public GameObject itemPrefab;
    public bool UpDown;
    private GameObject atacheditem;
    private Vector3 lscale;
    private void Start()
    {
        if (this.UpDown)
        {
            this.lscale = transform.localScale;
        }
        if (this.setbutton)
        {
            this.SetButton(0);
        }
        if (this.button_num == 8)
        {
            // Screen point (Screen.width, 0) at depth 10 maps to the right screen edge 10 units
            // from the camera; only its x is taken, so the button keeps its scene y and z and
            // rests 2 units inside that edge.
            Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
            this.vpos = new Vector3(Screen.width, 0f, 10f);
            Vector3 edge = cam.ScreenToWorldPoint(this.vpos);
            this.vpos = transform.position;
            this.vpos.x = edge.x - 2f;
            transform.position = this.vpos;
        }
        if (this.button_num == 10)
        {
            Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
            this.vpos = new Vector3(Screen.width, 0f, 10f);
            Vector3 edge = cam.ScreenToWorldPoint(this.vpos);
            this.vpos = transform.position;
            this.vpos.x = edge.x;
            transform.position = this.vpos;
        }
        if (this.button_num == 7)
        {
            this.vpos = new Vector3(0f, 0f, 10f);
            this.vpos = transform.position;
            this.vpos.x = 0f;
            transform.position = this.vpos;
        }
        if (this.button_num == 6)
        {
            Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
            this.vpos = new Vector3(Screen.width, 0f, 10f);
            Vector3 edge = cam.ScreenToWorldPoint(this.vpos);
            this.vpos = transform.position;
            // vpos is the resting spot 5 units inside the right edge and vpos2 a spot 3 units past
            // it; the button starts at vpos.
            this.vpos.x = edge.x - 5f;
            this.vpos2 = this.vpos;
            this.vpos2.x = edge.x + 3f;
            transform.position = this.vpos;
        }
        if (this.button_num == 5)
        {
            Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
            this.vpos = new Vector3(0f, 0f, 10f);
            // Screen x 0 is the left edge: the resting x is 1 unit inside it and vpos2 is 3 units
            // outside.
            Vector3 edge = cam.ScreenToWorldPoint(this.vpos);
            this.vpos = transform.position;
            this.vpos.x = edge.x + 1f;
            this.vpos2 = this.vpos;
            this.vpos2.x = edge.x - 3f;
            transform.position = this.vpos;
        }
        if (this.button_num == 3 || this.button_num == 4 || this.button_num == 1 || this.button_num == 2)
        {
            Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
            // These four use depth 9.8 and, unlike 5 and 6, start at vpos2, 3 units past the left
            // edge, while vpos holds the spot 0.8 units inside.
            this.vpos = new Vector3(0f, 0f, 9.8f);
            Vector3 edge = cam.ScreenToWorldPoint(this.vpos);
            this.vpos = transform.position;
            this.vpos.x = edge.x + 0.8f;
            this.vpos2 = this.vpos;
            this.vpos2.x = edge.x - 3f;
            transform.position = this.vpos2;
        }
        //ship button
        if (this.button_num == 80 && Main_menu.p_ship == 0)
        {
            // With p_ship at 0 the ship buttons start hidden and unclickable; Update leaves them
            // that way while p_ship stays 0 in game_state 0.
            transform.GetComponent<Collider>().enabled = false; transform.GetComponent<Renderer>().enabled = false;
        }
        if (this.button_num == 81 && Main_menu.p_ship == 0)
        {
            transform.GetComponent<Collider>().enabled = false; transform.GetComponent<Renderer>().enabled = false;
        }

    }
    /// <summary>
    /// Clones itemPrefab at pos and wires it up: item_type takes col, vInv points back to this
    /// button, and the object named "progres" + i + "l" gets its Anim speed from the item in
    /// inventory column i + 12. For i = 2 that is "progres2l" and column 14, and the clone is named
    /// "GUI_weapon14".
    /// </summary>
    private void SpawnItem(int i, Vector3 pos, int col)
    {
        atacheditem = null;
        this.atacheditem = (GameObject)UnityEngine.Object.Instantiate(this.itemPrefab, pos, Quaternion.identity);
        if (this.atacheditem != null)
        {
            Inv_item invItem = this.atacheditem.GetComponent<Inv_item>();
            invItem.item_type = col;
            invItem.vInv = gameObject;
            invItem.move = true;
            Anim progressAnim = GameObject.Find("progres" + i + "l").GetComponent<Anim>();
            progressAnim._speed = Main_menu.item[Main_menu.PD.Inventory[0, i + 12]].speed;
            this.atacheditem.name = "GUI_weapon" + (i + 12);
        }
    }
    private void Update()
    {
        // In game_state 0 the down button hides at p_ship 1, so clicks cannot take p_ship below 1;
        // outside state 0 it is always hidden.
        if (button_num == 80 && Main_menu.p_ship != 0 && Main_menu.game_state == 0)
        {
            if (Main_menu.p_ship == 1)
            {
                transform.GetComponent<Collider>().enabled = false; transform.GetComponent<Renderer>().enabled = false;
            }
            else
            {
                transform.GetComponent<Collider>().enabled = true; transform.GetComponent<Renderer>().enabled = true;
            }
        }
        else if (button_num == 80 && Main_menu.game_state != 0)
        {
            transform.GetComponent<Collider>().enabled = false; transform.GetComponent<Renderer>().enabled = false;
        }

        // The up button follows the same rule but hides at p_ship 3.
        if (button_num == 81 && Main_menu.p_ship != 0 && Main_menu.game_state == 0)
        {
            if (Main_menu.p_ship == 3)
            {
                transform.GetComponent<Collider>().enabled = false; transform.GetComponent<Renderer>().enabled = false;
            }
            else
            {
                transform.GetComponent<Collider>().enabled = true; transform.GetComponent<Renderer>().enabled = true;
            }
        }
        else if (button_num == 81 && Main_menu.game_state != 0)
        {
            transform.GetComponent<Collider>().enabled = false; transform.GetComponent<Renderer>().enabled = false;
        }

    }
    /// <summary>
    /// Sets the main texture to one cell of a 2 by 1 grid. Index 0 gives cell size (0.5, 1), column
    /// 0, row 0 and offset (0, 1 - 1 - 0) = (0, 0), the left half; index 1 gives offset (0.5, 0),
    /// the right half; higher indexes wrap through index %= 2.
    /// </summary>
    private void SetButton(int index)
    {
        int columns = 2;
        int rows =  1;
        int arrayJump = 0;
        int addition = 0;
        int frames = 2;
        index %= frames;
        float cellWidth = 1f / columns;
        float cellHeight = 1f / rows;
        Vector2 cellSize = new Vector2(cellWidth, cellHeight);
        int column = index % columns;
        int row = index / columns;
        float offsetX = (column + addition) * cellSize.x;
        float offsetY = 1f - cellSize.y - (row + arrayJump) * cellSize.y;
        Vector2 offset = new Vector2(offsetX, offsetY);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", cellSize);
    }
    private IEnumerator getup()
    {
        yield return new WaitForSeconds(0.1f);
        transform.localScale = lscale;
    }
    private void OnMouseDown()
    {
        if (this.UpDown)
        {
            // Each axis shrinks by 0.5, e.g. (1, 1, 1) to (0.5, 0.5, 0.5); getup puts lscale back
            // after 0.1 s, and a second click within that time shrinks it further first.
            Vector3 localScale = transform.localScale;
            localScale.x -= 0.5f;
            localScale.y -= 0.5f;
            localScale.z -= 0.5f;
            transform.localScale = localScale;
            StartCoroutine(getup());
        }
        //ship button
        if (button_num == 80 || button_num == 81)
        {
            Main_menu.klikni = true;
            if (button_num == 80)
            {
                Main_menu.p_ship--;
            }
            if (button_num == 81)
            {
                Main_menu.p_ship++;
            }
        }

        if (this.stav == this.zalstav)
        {
            if (this.stav == 0)
            {
                this.stav = 1;
            }
            else
                if (this.stav == 1)
                {
                    this.stav = 0;
                }
            if (this.button_num == 6)
            {
                if (this.stav == 1)
                {
                    Main.details = false;
                }
                if (this.stav == 0)
                {
                    Main.details = true;
                }
            }
        }
    }
}
