using UnityEngine;

public class CloudUI : MonoBehaviour {//shared state of the main scene

	public static bool ismonster;
	public static bool Loadingdir;//shows the loading indicator while no marker is found
	public static bool MayDirPlayButtonBefore;
	public static bool jubaobuttonchilddir;
	public static bool ismastate;//content code on
	public static string playUrlVideo;
	public static string picname;//image of the marker found
	public GameObject loading;
	// Use this for initialization
	void Start () {
		// Set in Start, so the indicator shows from the first Update.
		Loadingdir = true;
	}
	
	// Update is called once per frame
	void Update () {
		loading.SetActive(Loadingdir);
	}
	void receivevoidarkey(string message)//flag|key|secret
	{
		string[] keyvalue = message.Split('|');
		// Only "1" turns the code on. A message with fewer than three parts throws at keyvalue[1]
		// or keyvalue[2].
		ismastate = keyvalue[0] == "1";
		GetComponent<VoidARMain>().setCloudKey(keyvalue[1], keyvalue[2]);
	}
}
