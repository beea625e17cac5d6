using UnityEngine;

public class maturnoff : MonoBehaviour {
	public GameObject inputfiledObject;
	/// <summary>
	/// This is static so maturnon reads and flips the same open state.
	/// </summary>
	public static bool inputwidowdir;
	public GameObject dirmenu;
	// Use this for initialization
	void Start () {
		inputwidowdir = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Onclick()
	{
		if(inputwidowdir == false)
		{
			inputwidowdir = true;
			inputfiledObject.gameObject.SetActive(true);
		}
		else
		{
			inputwidowdir = false;
			inputfiledObject.gameObject.SetActive(false);
		}
	}
}
