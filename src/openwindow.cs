using UnityEngine;

public class openwindow : MonoBehaviour {
	public GameObject window;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnClick()
	{
		window.gameObject.SetActive(true);
	}
}
