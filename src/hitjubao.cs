using UnityEngine;

public class hitjubao : MonoBehaviour {

	// Use this for initialization
	public GameObject dirjubao;
	public GameObject magaobject;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnClick()
	{
		// Sets the shared flag that quxiaojubao clears when the panel is cancelled.
		CloudUI.jubaobuttonchilddir = true;
		magaobject.gameObject.SetActive(false);
		dirjubao.gameObject.SetActive(true);
	}
}
