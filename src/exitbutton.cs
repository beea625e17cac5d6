using UnityEngine;

public class exitbutton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnClick()
	{
		// Application.Quit does nothing while running in the editor.
		Application.Quit();
	}
}
