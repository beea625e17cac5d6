using UnityEngine;

public class loadthisscene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnClick()
	{
		// Reloads the current scene by its own name.
		Application.LoadLevel(Application.loadedLevelName);
	}
}
