using UnityEngine;

public class BlackDirMessage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void recivetimestop()
	{
		// PlayButton activates this object and then sends this message; the object hides itself
		// three seconds later.
		Invoke("SendMsg",3f);
	}
	private void SendMsg()
	{
		gameObject.SetActive(false);
	}
}
