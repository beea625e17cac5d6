using UnityEngine;

public class maturnon : MonoBehaviour {
	public GameObject inputfiledObject;
	public GameObject dirmenu;
	bool inputwidowdir;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Onclick()
	{
		// Uses the state held on maturnoff so both buttons agree on whether the window is open.
		if (maturnoff.inputwidowdir == false)
		{
			maturnoff.inputwidowdir = true;
			inputfiledObject.gameObject.SetActive(true);
		}
		else
		{
			maturnoff.inputwidowdir = false;
			inputfiledObject.gameObject.SetActive(false);
		}
	}
}
