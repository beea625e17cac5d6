/*
 * Sends the code typed into the mavalue input to a server and switches the maon and maoff objects
 * by the reply. The result goes to MainCamera's receivevoidarkey as a "flag|a|b" string.
 */
using UnityEngine;
using System.Collections;

public class sumbitma : MonoBehaviour {
	public GameObject maon;
	public GameObject maoff;
	private WWW www;
	private WWWForm form;
	private string url = "http://www.app-server.example/timebox_weixin/backkey/backkey.php";
	public GameObject dirmenu;
	public GameObject mavalue;
	/// <summary>
	/// Lets the screen rotate to all four orientations once this object wakes.
	/// </summary>
	void Awake () {
		Screen.orientation = ScreenOrientation.AutoRotation;//自动调整方向
		Screen.autorotateToLandscapeLeft = true;//可以往左边偏
		Screen.autorotateToLandscapeRight = true;//可以往右边偏
		Screen.autorotateToPortrait = true;//可以往下边偏
		Screen.autorotateToPortraitUpsideDown = true;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Onclick()
	{

		// An empty entry sends no request and reports the off state "0|0|0" at once.
		if(mavalue.GetComponent<UIInput>().value == string.Empty)
		{
			CloudUI.ismastate = false;
			maoff.gameObject.SetActive(true);
			maon.gameObject.SetActive(false);
			GameObject.Find("MainCamera").SendMessage("receivevoidarkey","0|0|0");//发送消息输入接收窗口信息
		}
		else
		{
			form = new WWWForm();
			form.AddField("keycode",mavalue.GetComponent<UIInput>().value);
			www = new WWW(url, form);
			StartCoroutine(WaitForRequest(www));

		}
	}
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		
		if (www.error != null)
		{
			Debug.Log("fail to request..." + www.error);
		}
		else
		{
			if (www.isDone)
			{
				// A reply of exactly "0" is a rejection. Any other reply is split on '|', and its
				// first two parts are sent after a leading 1, so the reply "a|b" sends "1|a|b".
				if(www.text != "0")
				{

					maoff.gameObject.SetActive(false);
					maon.gameObject.SetActive(true);
					string[] backkeyvalue = www.text.Split('|');
					GameObject.Find("MainCamera").SendMessage("receivevoidarkey","1|"+backkeyvalue[0]+"|"+backkeyvalue[1]);//发送消息输入接收窗口信息
					// Clears the window flag shared with maturnoff and maturnon, then hides the
					// input window's parent.
					maturnoff.inputwidowdir = false;
					gameObject.transform.parent.gameObject.SetActive(false);
				}
				else
				{

					maoff.gameObject.SetActive(true);
					maon.gameObject.SetActive(false);
					GameObject.Find("MainCamera").SendMessage("receivevoidarkey","0|0|0");//发送消息输入接收窗口信息
					// The flag stays set, so the input window counts as open for another try.
					maturnoff.inputwidowdir = true;
				}
			}
		}
	}
}
