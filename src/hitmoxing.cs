/*
 * Lets one finger control the model. Horizontal drags spin it around the world Y axis, and purely
 * vertical drags scale it. Stationary double or triple taps play bite or die. With no touches and
 * no animation playing, idle starts after a second.
 */
using UnityEngine;
using System.Collections;


public class hitmoxing : MonoBehaviour
{
	Touch oldTouch1;

	void Start ()
	{
	}
	
	void Update()
	{
		if (Input.touchCount<=0&&!GetComponent<Animation>().isPlaying)
		{
			StartCoroutine(playidle());
		}
		if (Input.touchCount == 1) 
		{

			if (Input.GetTouch (0).phase == TouchPhase.Moved) 
			{
				Touch touch = Input.GetTouch (0);
				Vector2 deltaPos = touch.deltaPosition;
				// Any horizontal movement wins, so scaling happens only when the finger moved
				// straight up or down.
				if (deltaPos.x > 0 || deltaPos.x < 0) 
				{
					transform.Rotate (Vector3.down * deltaPos.x, Space.World);  //Space.World 世界坐标 绕着Y轴旋转，旋转方向由手势决定
				}
				else if(deltaPos.y>0||deltaPos.y<0)
				{
					// A 50-pixel upward drag adds 0.5 to every axis. A step that would take any
					// axis to 0.1 or below is ignored.
					float changescale = deltaPos.y/100;
					
					Vector3 tempscale = transform.localScale ;
					Vector3 newscal = new Vector3(tempscale.x+changescale,tempscale.y+changescale,tempscale.z+changescale);
					if(newscal.x>0.1f&&newscal.y>0.1f&&newscal.z>0.1f)
					{
						transform.localScale = newscal;//增大缩小
					}
					
				}
				
			}

		} 
		//判断触摸数量为单点触摸
		if (Input.touchCount == 1)
		{
			if(Input.GetTouch (0).phase != TouchPhase.Moved )
			{

				Touch touch = Input.GetTouch (0);
				if(touch.tapCount==2)//双击咬人
				{
					GetComponent<Animation>().Play("bite1");
				}
				else if(touch.tapCount==3)//三击动画死亡动画
				{
					GetComponent<Animation>().Play("die");
				}
			}
			
		}
	}


	IEnumerator playidle()
	{
		yield return new WaitForSeconds(1);
		GetComponent<Animation>().Play("idle");
	}
}
