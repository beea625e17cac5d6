/*
 * Shows or hides this button each frame from the static PlayButtonDir flag. On click it messages
 * the Canvas and Video objects, then shows the black-border overlay.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {//播放按钮

	public static bool PlayButtonDir;
	GameObject sento;
	public GameObject dirblackmessage;//视频黑边
	// Use this for initialization
	void Start () {
		PlayButtonDir = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayButtonDir == true)
		{
			CloudUI.MayDirPlayButtonBefore = false;
		}
		GetComponent<UISprite>().enabled = PlayButtonDir;

		gameObject.transform.FindChild("dirvideosize").gameObject.SetActive(PlayButtonDir);
	}
	public void Onclick()
	{
		GameObject.Find("Canvas").SendMessage("dirpos");//发动一个信号
		sento = GameObject.Find("Video");
		if (sento)
		{
			sento.gameObject.SendMessage("reveiceMessage"); 
		}



		dirblackmessage.SetActive(true);
		// BlackDirMessage answers this by hiding the overlay again after three seconds.
		dirblackmessage.SendMessage("recivetimestop");

	}
}
