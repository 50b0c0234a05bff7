using UnityEngine;

public class GooglePlayCenterScript : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// On Android, Escape is the back key, which exits.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		
	}
	
	void OnClick()
	{

	}
}
