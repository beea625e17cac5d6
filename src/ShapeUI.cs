/*
 * Lets the user register the current camera view as a shape target, clear all targets, or return
 * to the AllDemo scene. On each GUI pass it tints an Image by the tracker's status. Start finds
 * the buttons and the Image by name and copies the camera's tracking setting into isTracking for
 * later add calls.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;


public class ShapeUI : MonoBehaviour {

    GameObject add;
    GameObject clear;
    GameObject exit;
    GameObject image;

    
    /// <summary>
    /// The 1 or 0 form of VoidARMain.tracking, passed as the last argument of
    /// addCurrentShapeImageTarget.
    /// </summary>
    private int isTracking = 1;

    // Use this for initialization
    void Start () {
        image = GameObject.Find("Image");

        add = GameObject.Find("add");
        Button btn_add = add.GetComponent<Button>();
        btn_add.onClick.AddListener(() =>
        {
            OnClick(add);
        });

        clear = GameObject.Find("clear");
        Button btn_clear = clear.GetComponent<Button>();
        btn_clear.onClick.AddListener(()=>
        {
            OnClick(clear);
        });

        exit = GameObject.Find("Exit");
        Button btn_exit = exit.GetComponent<Button>();
        btn_exit.onClick.AddListener(() =>
        {
            OnClick(exit);
        });

        isTracking = GameObject.Find("MainCamera").GetComponent<VoidARMain>().tracking ? 1 : 0;
    }


    void OnGUI()
    {
        // Status 0 shows red, 1 shows blue, and any other value shows green. OnGUI can run several
        // times per frame, so the status is queried on every call.
        Image imag = image.GetComponent<Image>();
        int state = VoidAR.GetInstance().getTrackStatus();
        if (state == 0)
        {
            imag.color = Color.red;
        }
        else if (state == 1)
        {
            imag.color = Color.blue;
        }
        else
        {
            imag.color = Color.green;
        }
    }

    public  void OnClick(GameObject sender)
    {
        if (sender == add)
        {
            int pcount = 0;
            // Output buffer for the name. All 512 bytes are decoded below, including any trailing
            // bytes the call did not fill.
            byte[] data = new byte[512];
            VoidAR.GetInstance().addCurrentShapeImageTarget(ref pcount, data, isTracking);
            string name = System.Text.Encoding.UTF8.GetString(data);
           
            Debug.Log("success  :" + pcount+"name : "+name);

        }
        else if (sender == clear)
        {
            VoidAR.GetInstance().reset();
        }
        else if (sender == exit)
        {
            Application.LoadLevel("AllDemo");
        }
    }

    // Update is called once per frame
    void Update () {
	    
	}

    void OnPreRender()
    {
    }

    void OnPostRender()
    {
    }

}
