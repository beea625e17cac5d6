/*
 * Returns to the AllDemo scene when the Exit button is pressed. Start finds the button by name and
 * sends its click to OnClick.
 */
using UnityEngine;

using UnityEngine.UI;


public class VideoUI : MonoBehaviour
{
    GameObject exit;
    void Start()
    {
        exit = GameObject.Find("Exit");
        Button btn_exit = exit.GetComponent<Button>();
        btn_exit.onClick.AddListener(() =>
        {
            OnClick(exit);
        });
    }

    public void OnClick(GameObject sender)
    {
        if (sender == exit)
        {
            Application.LoadLevel("AllDemo");
        }
    }
}
