/*
 * Returns to the AllDemo scene when the button named Exit is pressed. Start finds that button and
 * routes its click through OnClick, which checks the sender.
 */
using UnityEngine;

using UnityEngine.UI;


public class ImageUI : MonoBehaviour {

    GameObject exit;


    // Use this for initialization
    void Start () {
        exit = GameObject.Find("Exit");
        Button btn_exit = exit.GetComponent<Button>();
        btn_exit.onClick.AddListener(() => {
            OnClick(exit);
        });
    }
	
	//---------------------------based methods---------------------------------
    public void OnClick(GameObject sender)
    {
        if (sender == exit) {
            Application.LoadLevel("AllDemo");
        }
    }
}
