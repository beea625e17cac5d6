/*
 * Component with empty Start, Update and OnGUI handlers, so it does nothing.
 */
using UnityEngine;

public class monstermovescript : MonoBehaviour {

	void Start ()
	{
	}
	
	void Update()
	{

	}
	void OnGUI()
	{
	}
}
