/*
 * Holds a UIRoot reference; its Start and Update are empty.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Image Button")]
[ExecuteInEditMode]
public class Controller : MonoBehaviour 
{
	public UIRoot objUI;

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
