using UnityEngine;

public class MainSceneScript : MonoBehaviour {
	
	bool isGameExit=false; 
	
	// Use this for initialization
	void Start () {
		
		UserPrefs.Load();
		GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

		// Menu opens after a two-second splash.
		Invoke("loadNextScene",2.0f);
	}
	
	void loadNextScene()
	{
		if(!isGameExit){
			Application.LoadLevel("MenuScreen");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Set first so the pending splash load is skipped while quitting.
			isGameExit=true;
			Application.Quit();
		}
		
		
	}
}
