using UnityEngine;

// A timer is applied to output a FPS every interval by setting the FPS text below.
[System.Serializable]
public class FPS : MonoBehaviour {
	// determines the delay of updated second
	public float updateInterval = 0.5f;
	private float accum = 0; // FPS accumulated over the interval count
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	public void Start() {
		// Without a GUIText the script disables itself, so Update never runs.
		if(!GetComponent<GUIText>()) {
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		Debug.Log("FPS called");
		Application.targetFrameRate = 60;
		timeleft = updateInterval;
	}

	public void Update() {
		// update timer
		timeleft -= Time.deltaTime;

		// Accumulate FPS from the time interval
		accum += Time.timeScale / Time.deltaTime;

		++frames;

		if (timeleft <= 0.0) {
			// Shows the mean of per-frame rates, not frames over elapsed time: frames of 0.01 s
			// and 0.03 s give (100 + 33.33) / 2 = 66.67.
			GetComponent<GUIText>().text = "FPS = " + (accum / frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
}
