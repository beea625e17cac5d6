using UnityEngine;

public class UIChange : MonoBehaviour {//界面发生改变的时间//取现界面的变换

	// Use this for initialization
	public GameObject iosUI;//可开启的ios的界面
	public GameObject androidUI;//可开启的android界面
	void Start () {
		// The Android interface is always shown and the iOS one hidden, whatever the platform.
		iosUI.SetActive(false);
		androidUI.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
