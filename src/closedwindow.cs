using UnityEngine;

public class closedwindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnClick()
	{
		// Hides the object this script sits on.
		gameObject.SetActive(false);
	}
}
