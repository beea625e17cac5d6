/*
 * Saves a screenshot to the device album. On click it hides this button and the ma and jubao
 * objects and may show showbuttomshareweixin. It then captures through CaptureAndSave, plays a
 * sound and restores everything after one second.
 */
using UnityEngine;
using System.Collections;

public class takephoto : MonoBehaviour {
	private CaptureAndSave snapShot;
	public Texture2D tex;
	string x = "0";
	string y = "0";
	string width = "0";
	string height = "0";
	public static bool dirweixinsharephoto;
	public AudioSource music;
	public GameObject showbuttomshareweixin;//这部在用
	public GameObject ma;
	public GameObject jubao;
	// Use this for initialization
	void Start () {
	
		// Uses the first CaptureAndSave found in the scene, and Onclick needs one to exist.
		snapShot = GameObject.FindObjectOfType<CaptureAndSave>();
		dirweixinsharephoto = false;
		Debug.Log(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures));

	}
	/// <summary>
	/// Subscribes to the static capture events only while enabled, and OnDisable removes the
	/// handlers so an inactive object gets no callbacks.
	/// </summary>
	void OnEnable() {
		CaptureAndSaveEventListener.onError += OnError;
		CaptureAndSaveEventListener.onSuccess += OnSuccess;
	}
	
	void OnDisable() {
		CaptureAndSaveEventListener.onError -= OnError;
		CaptureAndSaveEventListener.onSuccess -= OnSuccess;
	}
	private void OnError(string error) {        
		Debug.Log("Error : " + error);    
	}    
	private void OnSuccess(string msg) {        
		Debug.Log("Success : " + msg);    
	}

	public void Onclick()
	{
		GetComponent<UISprite>().enabled = false;
		// The share button shows only while the static dirweixinsharephoto flag is true, which
		// Start resets to false.
		if(dirweixinsharephoto)
		{
			showbuttomshareweixin.SetActive(true);
		}
	
		
		ma.gameObject.SetActive(false);
		jubao.gameObject.SetActive(false);
		CloudUI.ismonster = true;
		snapShot.CaptureAndSaveToAlbum();
		music.Play();
		StartCoroutine(RestoreButtons());

	}
	/// <summary>
	/// The objects stay hidden for one second, and the share button is hidden again even if it was
	/// never shown.
	/// </summary>
	IEnumerator RestoreButtons()
	{
		yield return new WaitForSeconds(1);
		GetComponent<UISprite>().enabled = true;
		showbuttomshareweixin.SetActive(false);
		
		ma.gameObject.SetActive(true);
		jubao.gameObject.SetActive(true);
	}
}
