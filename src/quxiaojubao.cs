using UnityEngine;

public class quxiaojubao : MonoBehaviour {

	// Use this for initialization
	public GameObject magaobject;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnClick()
	{
		CloudUI.jubaobuttonchilddir = false;
		magaobject.gameObject.SetActive(true);
		gameObject.transform.parent.gameObject.SetActive(false);
	}
}
