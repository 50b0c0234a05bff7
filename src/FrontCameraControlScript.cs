/*
 * Switches the bus view between the main camera in slot 0 and three tagged front cameras, and
 * shows only the pedal, gear and steering models that belong to the chosen view. Update polls the
 * shared UserPrefs.mainCamera flag and picks a view by comparing UserPrefs.currentCameraControl
 * with HUD.EYE. Both view methods toggle renderers found by tag and then call changeControl, which
 * picks steering models from UserPrefs.accelerometerFactor. Every tag looked up must be on an
 * active object, or the renderer access throws.
 */
using UnityEngine;


public class FrontCameraControlScript : MonoBehaviour
{

	/// <summary>
	/// Slot 0 is the main camera; setEyeViewCamera overwrites slots 1 to 3 with the front,
	/// back-left and back-right cameras, so the array needs at least four slots.
	/// </summary>
	public Camera[] cameras;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The flag acts as a one-shot request: clearing it first means the switch runs once per
		// request, not every frame.
		if (UserPrefs.mainCamera) {
			UserPrefs.mainCamera = false;
			UserPrefs.isCameraControlChanged = true;

			if (UserPrefs.currentCameraControl != HUD.EYE){
				setMainCamera ();
			}else{
				setEyeViewCamera();
			}
		}
	}

	void setMainCamera ()
	{

		cameras [0].enabled = true;
		GameObject.FindGameObjectWithTag ("Accelerator").renderer.enabled = true;
		GameObject.FindGameObjectWithTag ("Brake").renderer.enabled = true;
		GameObject.FindGameObjectWithTag ("GearBase").renderer.enabled = true;

		GameObject.FindGameObjectWithTag ("FrontAccelerator").renderer.enabled = false;
		GameObject.FindGameObjectWithTag ("FrontBrake").renderer.enabled = false;
		GameObject.FindGameObjectWithTag ("FrontGearBase").renderer.enabled = false;


		changeControl ();

		// Slots 1 to 3 are filled only once eye view has been chosen; while slot 1 holds null the
		// front cameras are left untouched.
		if (cameras [1] != null) {
			cameras [2].enabled = false;
			cameras [3].enabled = false;
			cameras [1].enabled = false;
		}
	}

	void setEyeViewCamera ()
	{	
		// The front cameras are looked up again on every switch into eye view and kept in slots 1
		// to 3 for setMainCamera to disable later.
		cameras [1] = GameObject.FindGameObjectWithTag ("FrontCamera").camera;
		cameras [2] = GameObject.FindGameObjectWithTag ("FrontCameraBackLeft").camera;
		cameras [3] = GameObject.FindGameObjectWithTag ("FrontCameraBackRight").camera;
		cameras [2].enabled = true;
		cameras [3].enabled = true;
		cameras [1].enabled = true;



		GameObject.FindGameObjectWithTag ("FrontAccelerator").renderer.enabled = true;
		GameObject.FindGameObjectWithTag ("FrontBrake").renderer.enabled = true;
		GameObject.FindGameObjectWithTag ("FrontGearBase").renderer.enabled = true;

		GameObject.FindGameObjectWithTag ("Accelerator").renderer.enabled = false;
		GameObject.FindGameObjectWithTag ("Brake").renderer.enabled = false;
		GameObject.FindGameObjectWithTag ("GearBase").renderer.enabled = false;

		changeControl ();
		cameras [0].enabled = false;
	}

	void changeControl()
	{
		// Value 0 shows the whole wheel and hides the turn models, 1 hides all steering models,
		// and 2 shows the left and right turn models; any other value changes nothing. Only the
		// active view's models are touched, except under 2, which also hides the other view's turn
		// models.
		if (UserPrefs.accelerometerFactor == 0) {
			if (UserPrefs.currentCameraControl != HUD.EYE){
				GameObject.FindWithTag ("Steering").renderer.enabled = true;
				GameObject.FindGameObjectWithTag("LeftTurnSteering").renderer.enabled = false;
				GameObject.FindGameObjectWithTag("RightTurnSteering").renderer.enabled = false;
			}else{
				GameObject.FindWithTag ("FrontSteering").renderer.enabled = true;
				GameObject.FindGameObjectWithTag("FrontLeftTurnSteering").renderer.enabled = false;
				GameObject.FindGameObjectWithTag("FrontRightTurnSteering").renderer.enabled = false;
			}

		}else if(UserPrefs.accelerometerFactor == 1){
			if (UserPrefs.currentCameraControl != HUD.EYE){
				GameObject.FindWithTag ("Steering").renderer.enabled = false;
				GameObject.FindGameObjectWithTag("LeftTurnSteering").renderer.enabled = false;
				GameObject.FindGameObjectWithTag("RightTurnSteering").renderer.enabled = false;
			}else{
				GameObject.FindWithTag ("FrontSteering").renderer.enabled = false;
				GameObject.FindGameObjectWithTag("FrontLeftTurnSteering").renderer.enabled = false;
				GameObject.FindGameObjectWithTag("FrontRightTurnSteering").renderer.enabled = false;
			}

		}else if(UserPrefs.accelerometerFactor == 2){
			if (UserPrefs.currentCameraControl != HUD.EYE){
				GameObject.FindWithTag ("Steering").renderer.enabled = false;
				GameObject.FindGameObjectWithTag("LeftTurnSteering").renderer.enabled = true;
				GameObject.FindGameObjectWithTag("RightTurnSteering").renderer.enabled = true;
				GameObject.FindGameObjectWithTag("FrontLeftTurnSteering").renderer.enabled = false;
				GameObject.FindGameObjectWithTag("FrontRightTurnSteering").renderer.enabled = false;
			}else{
				GameObject.FindWithTag ("FrontSteering").renderer.enabled = false;
				GameObject.FindGameObjectWithTag("FrontLeftTurnSteering").renderer.enabled = true;
				GameObject.FindGameObjectWithTag("FrontRightTurnSteering").renderer.enabled = true;
				GameObject.FindGameObjectWithTag("LeftTurnSteering").renderer.enabled = false;
				GameObject.FindGameObjectWithTag("RightTurnSteering").renderer.enabled = false;
			}

		}
	}

}
