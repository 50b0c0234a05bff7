/*
 * Draws a full-screen immediate-mode GUI of three stacked buttons that call MoboqoPlugin's init,
 * load and show methods, and quits the app on Escape.
 */
using System;
using UnityEngine;
[Serializable]
public class MoboqoGUIManager : MonoBehaviour
{
	[NonSerialized]
	private const int MOBOQO_ID = 0; // your Moboqo app id
	public MoboqoGUIManager() {}

	public virtual void Start()
	{
	}


	public virtual void OnGUI()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
		GUILayout.FlexibleSpace();
		// Each button is a fifth of the screen tall, so on a 1000-pixel screen the three buttons
		// take 600 pixels and the four flexible spaces share the other 400.
		if (GUILayout.Button("Initialize", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 5)))
		{
			MoboqoPlugin.initAd(MOBOQO_ID);
		}

		GUILayout.FlexibleSpace();
		if (GUILayout.Button("Load", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 5)))
		{
			MoboqoPlugin.loadAd();
		}

		GUILayout.FlexibleSpace();
		if (GUILayout.Button("Show", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 5)))
		{
			MoboqoPlugin.showAd();
		}

		GUILayout.FlexibleSpace();
		GUILayout.EndArea();
	}


	public virtual void Main()
	{
	}

}
