using UnityEngine;

public class loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The fill drains at 1.5 per second, so a full sprite empties in about two thirds of a
		// second and then refills.
		GetComponent<UISprite>().fillAmount -= 3f/2.0f*Time.deltaTime;
		if(GetComponent<UISprite>().fillAmount <= 0.01f)
		{
			GetComponent<UISprite>().fillAmount = 1.0f;
		}
	}
}
