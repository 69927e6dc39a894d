using System.Collections;
using UnityEngine;
/// <summary>
/// Slides a 3D window between win_start_pos and a screen-edge position whenever its WinOpen entry
/// changes, and hides its meshes while closed.
/// </summary>
public class Window_move : MonoBehaviour
{
    public int win_num;
    public Vector3 win_start_pos;
    private Vector3 win_end_pos;
    private bool zalstav = false;
    private bool prepinac = false;
    private float startTimex;
    public bool gameview = false;
    public float zet = 15.3f;
    public bool gamestart = false;
    private void Start()
    {
        //paper
        if (this.win_num == 6)
        {
            Camera component = GameObject.FindWithTag("3DG").GetComponent<Camera>();
            Vector3 position;
            // Edge positions come from projecting screen x = 0 or Screen.width through the "3DG"
            // camera at depth 15.3, or zet, then offsetting by world units.
            position = new Vector3(0f, 0f, 15.3f);
            Vector3 vector2 = component.ScreenToWorldPoint(position);
            position = base.transform.position;
            position.x = vector2.x + 0.8f;
            base.transform.position = position;
            this.win_end_pos = base.transform.position;
            // This panel opens by itself 5 seconds after Start.
            StartCoroutine(OpenMenu());
        }
        //left window
        if (this.win_num == 1 || this.win_num == 3 || this.win_num == 11 || this.win_num == 13)
        {
            if (this.gameview)
            {
                Camera component2 = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position2;
                position2 = new Vector3(0f, 0f, this.zet);
                Vector3 vector3 = component2.ScreenToWorldPoint(position2);
                position2 = base.transform.position;
                position2.x = vector3.x + 5f;
                base.transform.position = position2;
                this.win_end_pos = base.transform.position;
            }
            else
            {
                //default selection z = 15.3f
                Camera component3 = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position3;
                position3 = new Vector3(0f, 0f, 15.3f);
                Vector3 vector4 = component3.ScreenToWorldPoint(position3);
                position3 = base.transform.position;
                position3.x = vector4.x + 2.8f;
                base.transform.position = position3;
                this.win_end_pos = base.transform.position;
            }
            //render
            MeshRenderer meshRenderer = base.gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                base.GetComponent<Renderer>().enabled = false;
            }
            // Meshes are hidden at start; Update shows them again when the window opens.
            this.WithForeachLoopDisable();
        }
        //right window
        if (this.win_num == 2 || this.win_num == 4 || this.win_num == 12)
        {
            Camera component4 = GameObject.FindWithTag("3DG").GetComponent<Camera>();
            Vector3 position4;
            position4 = new Vector3((float)Screen.width, 0f, 15.3f);
            Vector3 vector5 = component4.ScreenToWorldPoint(position4);
            position4 = base.transform.position;
            position4.x = vector5.x - 2.8f;
            base.transform.position = position4;
            this.win_end_pos = base.transform.position;
        }
        //smith / ai_menu
        if (this.win_num == 14)
        {
            if (this.gameview)
            {
                Camera component5 = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position5;
                position5 = new Vector3((float)Screen.width, 0f, this.zet);
                Vector3 vector6 = component5.ScreenToWorldPoint(position5);
                position5 = base.transform.position;
                position5.x = vector6.x - 7.8f;
                base.transform.position = position5;
                this.win_end_pos = base.transform.position;
            }
            else
            {
                Camera component5 = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position5;
                position5 = new Vector3((float)Screen.width, 0f, 15.3f);
                Vector3 vector6 = component5.ScreenToWorldPoint(position5);
                position5 = base.transform.position;
                position5.x = vector6.x - 3.8f;
                base.transform.position = position5;
                this.win_end_pos = base.transform.position;
            }
            //render
            MeshRenderer meshRenderer = base.gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                base.GetComponent<Renderer>().enabled = false;
            }
            this.WithForeachLoopDisable();
        }
        //req menu
        if (this.win_num == 15)
        {
            if (this.gamestart)
            {
                Camera component5 = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position5;
                position5 = new Vector3((float)Screen.width, 0f, this.zet);
                Vector3 vector6 = component5.ScreenToWorldPoint(position5);
                position5 = base.transform.position;
                position5.x = vector6.x - 7f;
                base.transform.position = position5;
                this.win_end_pos = base.transform.position;
            }
            else
            {
                Camera component3 = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position3;
                position3 = new Vector3((float)Screen.width, 0f, 15.3f);
                Vector3 vector4 = component3.ScreenToWorldPoint(position3);
                position3 = base.transform.position;
                position3.x = vector4.x - 4.8f;
                base.transform.position = position3;
                this.win_end_pos = base.transform.position;
            }
            //render
            MeshRenderer meshRenderer = base.gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                base.GetComponent<Renderer>().enabled = false;
            }
            this.WithForeachLoopDisable();
        }
        //score
        if (this.win_num == 5)
        {
            if (this.gameview)
            {
                Camera component6 = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position6;
                position6 = new Vector3((float)Screen.width, 0f, this.zet);
                Vector3 vector7 = component6.ScreenToWorldPoint(position6);
                position6 = base.transform.position;
                position6.x = vector7.x - 0.2f;
                base.transform.position = position6;
                this.win_end_pos = base.transform.position;
            }
            else
            {
                Camera component7 = GameObject.FindWithTag("3DG").GetComponent<Camera>();
                Vector3 position7;
                position7 = new Vector3((float)Screen.width, 0f, this.zet);
                Vector3 vector8 = component7.ScreenToWorldPoint(position7);
                position7 = base.transform.position;
                position7.x = vector8.x - 1.2f;
                base.transform.position = position7;
                this.win_end_pos = base.transform.position;
                StartCoroutine(OpenMenu());
            }
            //render
            MeshRenderer meshRenderer = base.gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                base.GetComponent<Renderer>().enabled = false;
            }
            this.WithForeachLoopDisable();
        }
        // The end position is only recorded; every window begins at win_start_pos.
        base.transform.position = this.win_start_pos;
    }
    private IEnumerator OpenMenu()
    {
        yield return new WaitForSeconds(5f);
        Main_menu.WinOpen[this.win_num] = true;
    }
    private void Update()
    {
        // An open-state change restarts a one-second move from the current position.
        if (Main_menu.WinOpen[this.win_num] != this.zalstav)
        {
            this.zalstav = Main_menu.WinOpen[this.win_num];
            this.startTimex = Time.time;
            this.prepinac = true;
            //render
            if (Main_menu.WinOpen[this.win_num])
            {
                MeshRenderer meshRenderer = base.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer != null)
                {
                    if (base.tag != "norender")
                    {
                        base.GetComponent<Renderer>().enabled = true;
                    }
                }
                this.WithForeachLoopEnable();
            }
        }
        if (this.prepinac)
        {
            // num goes from 0 to 1 over one second. Because each frame lerps from the current
            // position, the motion eases out and reaches the target at num = 1.
            float num = (Time.time - this.startTimex) / 1f;
            if (num >= 1f)
            {
                num = 1f;
                this.prepinac = false;
                //render
                if (!Main_menu.WinOpen[this.win_num])
                {
                    MeshRenderer meshRenderer2 = base.gameObject.GetComponent<MeshRenderer>();
                    if (meshRenderer2 != null)
                    {
                        base.GetComponent<Renderer>().enabled = false;
                    }
                    this.WithForeachLoopDisable();
                }
            }
            if (Main_menu.WinOpen[this.win_num])
            {
                base.transform.position = Vector3.Lerp(base.transform.position, this.win_end_pos, num);
            }
            if (!Main_menu.WinOpen[this.win_num])
            {
                base.transform.position = Vector3.Lerp(base.transform.position, this.win_start_pos, num);
            }
        }
    }
    private void WithForeachLoopDisable()
    {
        Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
        Transform[] array = componentsInChildren;
        for (int i = 0; i < array.Length; i++)
        {
            Transform transform = array[i];
            if (transform.GetComponent<MeshRenderer>())
            {
                transform.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }
    private void WithForeachLoopEnable()
    {
        Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
        Transform[] array = componentsInChildren;
        for (int i = 0; i < array.Length; i++)
        {
            Transform transform = array[i];
            if (transform.GetComponent<MeshRenderer>())
            {
                // Objects tagged "norender" stay hidden when the window is shown.
                if (transform.tag != "norender")
                {
                    transform.GetComponent<MeshRenderer>().enabled = true;
                }
            }
        }
    }
}
