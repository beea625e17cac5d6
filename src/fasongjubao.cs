using UnityEngine;
using System.Collections;


public class fasongjubao : MonoBehaviour {

	private WWW www;
	private WWWForm form;
	string phonestyle;
	private string url = "http://www.app-server.example/timebox_weixin/hitsave/jubao.php";
	
	int ishit = 0;
	public GameObject magaobject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnClick()
	{
		if(ishit == 0)
		{
			ishit = 1;
			gameObject.GetComponent<Collider>().enabled = false;
			form = new WWWForm();

			#if UNITY_ANDROID
			phonestyle = "android";
			#elif UNITY_IPHONE
			phonestyle = "ios";
			#endif
			form.AddField("phone",phonestyle);
			form.AddField("picname",CloudUI.picname);
			
			
			www = new WWW(url, form);
			StartCoroutine(WaitForRequest(www));
		}
		
	}
	
	
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		
		if (www.error != null)
		{
			Debug.Log("fail to request..." + www.error);
			gameObject.GetComponent<Collider>().enabled = true;
			ishit = 0;
		}
		else
		{
			if (www.isDone)
			{
				gameObject.GetComponent<Collider>().enabled = true;
				CloudUI.jubaobuttonchilddir = false;
				ishit = 0;
				magaobject.gameObject.SetActive(true);
				gameObject.transform.parent.gameObject.SetActive(false);
			}
		}
	}
}
