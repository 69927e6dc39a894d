/*
 * Slides a 3D window between win_start_pos, set in the inspector, and an end position that Start
 * derives from the screen edges of the camera tagged "3DG", keyed by win_num. Start computes the
 * end point, hides the renderers of windows 1, 3, 5, 11, 13, 14 and 15, then moves the object to
 * win_start_pos. Update watches Main_menu.WinOpen[win_num] and starts a one-second move on each
 * change. Renderers come on as soon as the window opens and go off only once a close has finished.
 * Window 6, and window 5 outside gameview, open themselves after 5 seconds.
 */
using System.Collections;
using UnityEngine;
public class Window_move : MonoBehaviour
{
    public int win_num;
    public Vector3 win_start_pos;
    /// <summary>
    /// Open position; only its x is derived from the screen edge, while y and z come from where the
    /// object sits in the scene.
    /// </summary>
    private Vector3 win_end_pos;
    private bool zalstav = false;
    private bool prepinac = false;
    private float startTimex;
    public bool gameview = false;
    /// <summary>
    /// Camera depth for the edge lookup in the gameview and gamestart variants and for window 5;
    /// the other cases use 15.3.
    /// </summary>
    public float zet = 15.3f;
    public bool gamestart = false;
    private void Start()
    {
        //paper
        if (this.win_num == 6)
        {
            Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
            Vector3 position;
            position = new Vector3(0f, 0f, 15.3f);
            // Screen x 0 at depth 15.3 gives the left screen edge at that distance, so the paper
            // rests 0.8 units inside it.
            Vector3 edge = cam.ScreenToWorldPoint(position);
            position = transform.position;
            position.x = edge.x + 0.8f;
            transform.position = position;
            this.win_end_pos = transform.position;
            StartCoroutine(OpenMenu());
        }
        //left window
        if (this.win_num == 1 || this.win_num == 3 || this.win_num == 11 || this.win_num == 13)
        {
            // Left windows rest 5 units inside the left edge at depth zet in gameview, and 2.8
            // units inside at depth 15.3 otherwise.
            if (this.gameview)
            {
                Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position = new Vector3(0f, 0f, this.zet);
                Vector3 edge = cam.ScreenToWorldPoint(position);
                position = transform.position;
                position.x = edge.x + 5f;
                transform.position = position;
                this.win_end_pos = transform.position;
            }
            else
            {
                //default selection z = 15.3f
                Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position = new Vector3(0f, 0f, 15.3f);
                Vector3 edge = cam.ScreenToWorldPoint(position);
                position = transform.position;
                position.x = edge.x + 2.8f;
                transform.position = position;
                this.win_end_pos = transform.position;
            }
            //render
            MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                // Hidden until opened; Update turns the renderers back on when WinOpen becomes
                // true.
                GetComponent<Renderer>().enabled = false;
            }
            this.WithForeachLoopDisable();
        }
        //right window
        if (this.win_num == 2 || this.win_num == 4 || this.win_num == 12)
        {
            Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
            Vector3 position = new Vector3(Screen.width, 0f, 15.3f);
            Vector3 edge = cam.ScreenToWorldPoint(position);
            position = transform.position;
            // Right windows rest 2.8 units inside the right edge, and this group keeps its
            // renderers on at start.
            position.x = edge.x - 2.8f;
            transform.position = position;
            this.win_end_pos = transform.position;
        }
        //smith / ai_menu
        if (this.win_num == 14)
        {
            if (this.gameview)
            {
                Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position = new Vector3(Screen.width, 0f, this.zet);
                Vector3 edge = cam.ScreenToWorldPoint(position);
                position = transform.position;
                // In gameview window 14 sits 7.8 units inside the right edge at depth zet,
                // otherwise 3.8 units inside at 15.3.
                position.x = edge.x - 7.8f;
                transform.position = position;
                this.win_end_pos = transform.position;
            }
            else
            {
                Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position = new Vector3(Screen.width, 0f, 15.3f);
                Vector3 edge = cam.ScreenToWorldPoint(position);
                position = transform.position;
                position.x = edge.x - 3.8f;
                transform.position = position;
                this.win_end_pos = transform.position;
            }
            //render
            MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                GetComponent<Renderer>().enabled = false;
            }
            this.WithForeachLoopDisable();
        }
        //req menu
        if (this.win_num == 15)
        {
            // Window 15 switches on gamestart rather than gameview: 7 units inside the right edge
            // at depth zet, else 4.8 units at 15.3.
            if (this.gamestart)
            {
                Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position = new Vector3(Screen.width, 0f, this.zet);
                Vector3 edge = cam.ScreenToWorldPoint(position);
                position = transform.position;
                position.x = edge.x - 7f;
                transform.position = position;
                this.win_end_pos = transform.position;
            }
            else
            {
                Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position = new Vector3(Screen.width, 0f, 15.3f);
                Vector3 edge = cam.ScreenToWorldPoint(position);
                position = transform.position;
                position.x = edge.x - 4.8f;
                transform.position = position;
                this.win_end_pos = transform.position;
            }
            //render
            MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                GetComponent<Renderer>().enabled = false;
            }
            this.WithForeachLoopDisable();
        }
        //score
        if (this.win_num == 5)
        {
            if (this.gameview)
            {
                Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position = new Vector3(Screen.width, 0f, this.zet);
                Vector3 edge = cam.ScreenToWorldPoint(position);
                position = transform.position;
                // Score window: 0.2 units inside the right edge in gameview and 1.2 otherwise,
                // both at depth zet.
                position.x = edge.x - 0.2f;
                transform.position = position;
                this.win_end_pos = transform.position;
            }
            else
            {
                Camera cam = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position = new Vector3(Screen.width, 0f, this.zet);
                Vector3 edge = cam.ScreenToWorldPoint(position);
                position = transform.position;
                position.x = edge.x - 1.2f;
                transform.position = position;
                this.win_end_pos = transform.position;
                // The score window opens itself after 5 seconds only outside gameview.
                StartCoroutine(OpenMenu());
            }
            //render
            MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                GetComponent<Renderer>().enabled = false;
            }
            this.WithForeachLoopDisable();
        }
        // Whatever the group, the object is moved to win_start_pos, so every window begins at its
        // closed position.
        transform.position = this.win_start_pos;
    }
    private IEnumerator OpenMenu()
    {
        yield return new WaitForSeconds(5f);
        // Sets the open flag directly; Update then starts the slide because the flag now differs
        // from zalstav.
        Main_menu.WinOpen[this.win_num] = true;
    }
    private void Update()
    {
        // zalstav starts false, so a window already marked open on the first frame begins sliding
        // in at once.
        if (Main_menu.WinOpen[this.win_num] != this.zalstav)
        {
            this.zalstav = Main_menu.WinOpen[this.win_num];
            this.startTimex = Time.time;
            this.prepinac = true;
            //render
            if (Main_menu.WinOpen[this.win_num])
            {
                MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer != null)
                {
                    // Objects tagged "norender" stay hidden even while open.
                    if (tag != "norender")
                    {
                        GetComponent<Renderer>().enabled = true;
                    }
                }
                this.WithForeachLoopEnable();
            }
        }
        if (this.prepinac)
        {
            // num runs from 0 to 1 over one second since the last change. Because each frame lerps
            // from the current position, the window eases in: at num 0.5 it covers half of the
            // remaining gap, and at num 1 it lands exactly on the target.
            float num = (Time.time - this.startTimex) / 1f;
            if (num >= 1f)
            {
                // Renderers go off only when the full second has passed and the window is still
                // closed; reopening mid-slide resets the timer instead.
                num = 1f;
                this.prepinac = false;
                //render
                if (!Main_menu.WinOpen[this.win_num])
                {
                    MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
                    if (meshRenderer != null)
                    {
                        GetComponent<Renderer>().enabled = false;
                    }
                    this.WithForeachLoopDisable();
                }
            }
            if (Main_menu.WinOpen[this.win_num])
            {
                transform.position = Vector3.Lerp(transform.position, this.win_end_pos, num);
            }
            if (!Main_menu.WinOpen[this.win_num])
            {
                transform.position = Vector3.Lerp(transform.position, this.win_start_pos, num);
            }
        }
    }
    private void WithForeachLoopDisable()
    {
        // GetComponentsInChildren includes this object itself, so the root renderer is switched as
        // well.
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++)
        {
            Transform child = children[i];
            if (child.GetComponent<MeshRenderer>())
            {
                child.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }
    private void WithForeachLoopEnable()
    {
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++)
        {
            Transform child = children[i];
            if (child.GetComponent<MeshRenderer>())
            {
                if (child.tag != "norender")
                {
                    child.GetComponent<MeshRenderer>().enabled = true;
                }
            }
        }
    }
}
