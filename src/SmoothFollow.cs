/*
 * A Unity camera rig that spawns a bus prefab at the origin and follows the object tagged BusBody,
 * easing its yaw and height toward the target every LateUpdate. When a bus is parked, the parked
 * bus is frozen and stripped of its CarControl, a new bus is spawned, and the transition coroutine
 * flies the camera over to it. The isCameraMoving field keeps LateUpdate from overriding the
 * coroutine. View changes go through the shared UserPrefs flags: setting isCameraControlSelected
 * makes the next Update call SetCameraAngle, which turns the target and resets the follow distance
 * and height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[AddComponentMenu("Camera-Control/Smooth Follow")]
[System.Serializable]
public class SmoothFollow : MonoBehaviour
{
	/// <summary>
	/// Reassigned by a BusBody tag lookup each time a bus is spawned, and the view methods rewrite
	/// its local rotation.
	/// </summary>
	public Transform target;
	public Transform busPrefab;
	public float distance;
	public float height;
	/// <summary>
	/// Both damping values are rates per second. At 60 fps a damping of 2 closes about 3.3% of the
	/// remaining gap each frame, and a damping of 3 closes about 5%.
	/// </summary>
	public float heightDamping;
	public float rotationDamping;
	public Camera[] cameras;
	
	/// <summary>
	/// True while transition() moves the camera, so LateUpdate skips its follow step and the two
	/// don't fight.
	/// </summary>
	private bool isCameraMoving;
	public float transitionDuration;
	
	/// <summary>
	/// Values serialized on the component in a scene or prefab replace these defaults.
	/// </summary>
	public SmoothFollow()
	{
		distance = 3.26f;
		height = 1.38f;
		heightDamping = 2.0f;
		rotationDamping = 3.0f;
		transitionDuration = 2.5f;
	}

	public virtual void Start()
	{
		Instantiate(busPrefab,new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		// The lookup runs after Instantiate, so the freshly spawned bus's body can be found by its
		// tag.
		target = GameObject.FindGameObjectWithTag("BusBody").transform;
		if(UserPrefs.currentCameraControl != HUD.EYE)
			UserPrefs.mainCamera = true;
	}
	
	public virtual void Update()
	{
		if(UserPrefs.isCameraControlSelected)
		{
			// The flag is cleared before applying the view, so each selection is applied once.
			UserPrefs.isCameraControlSelected = false;
			SetCameraAngle();
		}
	}

	public virtual void LateUpdate()
	{
		if(!target)
			return;

		// In both parking states the camera keeps facing the target while sliding sideways 10
		// units per second in its own space, which circles it around the bus.
		if (PlayPref.gameState == PlayPref.GameStatus.ParkingComplete) {
			transform.LookAt (target.transform);
			transform.Translate (Vector3.right * Time.deltaTime * 10);
		} else if (PlayPref.gameState == PlayPref.GameStatus.ParkingNotComplete) {
			transform.LookAt (target.transform);
			transform.Translate (Vector3.right * Time.deltaTime * 10);
		} else {
			if (!isCameraMoving) {
				// Only the target's yaw is followed, so pitch or roll of the target doesn't tilt
				// the camera.
				float wantedRotationAngle = target.eulerAngles.y;
				float wantedHeight = target.position.y + height;
				float currentRotationAngle = transform.eulerAngles.y;
				float currentHeight = transform.position.y;

				currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
				currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
				Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

				// The camera is placed at the target, pushed back by distance along the eased yaw,
				// then given the eased height. With the defaults it sits 3.26 units behind and
				// settles 1.38 above the target.
				transform.position = target.position;
				transform.position = transform.position - currentRotation * Vector3.forward * distance;

				transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
				transform.LookAt (target);
			}
		} 
	}

	public virtual void onTriggerCarPosition()
	{
		// The parked bus is looked up before the new one exists, so the lookup can't return the new bus.
		GameObject parkedBus = GameObject.FindGameObjectWithTag("Bus");
		Instantiate (busPrefab, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		target = GameObject.FindGameObjectWithTag ("BusBody").transform;

		// Setting this before StartCoroutine stops LateUpdate from moving the camera during any
		// frame of the flight.
		isCameraMoving = true;
		CarControl carControl = (CarControl)parkedBus.GetComponent(typeof(CarControl));
		// A kinematic rigidbody keeps the parked bus where it stopped once physics no longer
		// drives it.
		parkedBus.rigidbody.isKinematic = true;
		StartCoroutine(transition());

		Destroy (carControl);
		// Selects the bottom view. The flag makes the next Update apply it.
		UserPrefs.currentCameraControl = HUD.BOTTOM;
		UserPrefs.isCameraControlSelected = true;
	}

	public virtual IEnumerator transition()
	{
		// Raise the camera
		float t = 0;
		// Phase one raises the camera 15 units straight up over 1 second.
		transitionDuration = 1f;
		Vector3 startingPos = transform.position;
		Vector3 endPos = new Vector3 (startingPos.x, startingPos.y + 15, startingPos.z);
		while(t < 1.0) {
			// Lerp clamps t to 0..1, so overshooting 1 on the last frame lands exactly on endPos.
			// At timeScale 1 and 60 fps with a duration of 1, t grows by about 0.0167 per frame,
			// so this phase takes about 60 frames.
			t += Time.deltaTime * (Time.timeScale/transitionDuration);
			transform.position = Vector3.Lerp (startingPos, endPos, t);
			yield return null;
		}
		
		// Position camera at the center of bus
		transitionDuration = 2.5f;
		startingPos = transform.position;
		// Phase two keeps the raised height and slides the camera over the new target's x and z
		// for 2.5 seconds. target is read here, on a later frame, so it already refers to the new
		// bus.
		endPos = new Vector3 (target.transform.position.x, startingPos.y, target.transform.position.z);
		t = 0;
		while(t < 1.0) {
			t += Time.deltaTime * (Time.timeScale/transitionDuration);
			transform.position = Vector3.Lerp (startingPos, endPos, t);
			yield return null;
		}
		
		transitionDuration = 0.75f;
		// Move camera a little above the bus
		startingPos = transform.position;
		// Phase three drops or lifts the camera to 10 units above the target over 0.75 seconds.
		endPos = new Vector3 (target.transform.position.x, target.transform.position.y + 10, target.transform.position.z);
		t = 0;
		while(t<1.0) {
			t += Time.deltaTime * (Time.timeScale/transitionDuration);
			transform.position = Vector3.Lerp (startingPos, endPos, t);
			yield return null;
		}
		// transitionDuration stays at 0.75 afterwards.
		isCameraMoving = false;
	}

	//Set the camera angle for the selected camera control
	public virtual void SetCameraAngle()
	{
		// A selection that matches none of these values leaves the view unchanged.
		if (UserPrefs.currentCameraControl == HUD.TOP)
			setTopCameraView ();
		else if (UserPrefs.currentCameraControl == HUD.CENTER)
			setCenterCameraView ();
		else if (UserPrefs.currentCameraControl == HUD.BOTTOM)
			setBottomCameraView ();
		else if (UserPrefs.currentCameraControl == HUD.TOP_LEFT)
			setTopLeftCameraView ();
		else if (UserPrefs.currentCameraControl == HUD.TOP_RIGHT)
			setTopRightCameraView ();
		else if (UserPrefs.currentCameraControl == HUD.CENTER_LEFT)
			setCenterLeftCameraView ();
		else if (UserPrefs.currentCameraControl == HUD.CENTER_RIGHT)
			setCenterRightCameraView ();
		else if (UserPrefs.currentCameraControl == HUD.BOTTOM_LEFT)
			setBottomLeftCameraView ();
		else if (UserPrefs.currentCameraControl == HUD.BOTTOM_RIGHT)
			setBottomRightCameraView ();
		else if (UserPrefs.currentCameraControl == HUD.EYE)
			setEyeCameraView ();
	}

	public virtual void setTopCameraView()
	{
		// Each view method sets the target's local rotation. LateUpdate follows the target's yaw,
		// so the camera swings to a matching side of the bus.
		Quaternion rotation = target.transform.localRotation;
		rotation.eulerAngles = new Vector3(0,270,0);
		target.transform.localRotation = rotation;
		SetSmoothFollowDistanceAndHeight(0.78f, 1.82f);
	}
	
	public virtual void setCenterCameraView()
	{
		Quaternion rotation = target.transform.localRotation;
		rotation.eulerAngles = new Vector3(0,90,0);
		target.transform.localRotation = rotation;
		SetSmoothFollowDistanceAndHeight(1.69f, 0);
	}
	
	public virtual void setBottomCameraView()
	{
		Quaternion rotation = target.transform.localRotation;
		rotation.eulerAngles = new Vector3(0,90,0);
		target.transform.localRotation = rotation;
		SetSmoothFollowDistanceAndHeight(0.78f, 1.82f);
	}
	
	public virtual void setTopLeftCameraView()
	{
		Quaternion rotation = target.transform.localRotation;
		rotation.eulerAngles = new Vector3(90,240,0);
		target.transform.localRotation = rotation;
		SetSmoothFollowDistanceAndHeight(0.78f, 1.82f);
	}
	
	public virtual void setTopRightCameraView()
	{
		Quaternion rotation = target.transform.localRotation;
		rotation.eulerAngles = new Vector3(37,317,0);
		target.transform.localRotation = rotation;
		SetSmoothFollowDistanceAndHeight(0.78f, 1.82f);
	}
	
	public virtual void setCenterLeftCameraView()
	{
		Quaternion rotation = target.transform.localRotation;
		rotation.eulerAngles = new Vector3(0,180,0);
		target.transform.localRotation = rotation;
		SetSmoothFollowDistanceAndHeight(0.78f, 1.82f);
	}

	public virtual void setCenterRightCameraView()
	{
		Quaternion rotation = target.transform.localRotation;
		// Yaw 0 here and yaw 180 in the center-left view put the camera on opposite sides of the
		// bus.
		rotation.eulerAngles = new Vector3(0,0,0);
		target.transform.localRotation = rotation;
		SetSmoothFollowDistanceAndHeight(0.78f, 1.82f);
	}
	
	public virtual void setBottomLeftCameraView()
	{
		Quaternion rotation = target.transform.localRotation;
		rotation.eulerAngles = new Vector3(317,137,0);
		target.transform.localRotation = rotation;
		SetSmoothFollowDistanceAndHeight(0.78f, 1.82f);
	}
	
	public virtual void setBottomRightCameraView()
	{
		Quaternion rotation = target.transform.localRotation;
		rotation.eulerAngles = new Vector3(317,42,0);
		target.transform.localRotation = rotation;
		SetSmoothFollowDistanceAndHeight(0.78f, 1.82f);
	}
	
	public virtual void setEyeCameraView()
	{
		// Unlike the other views, this one leaves the target's rotation and the follow distance
		// unchanged.
		UserPrefs.mainCamera = true;
	}

	//set the camera follower distance and height for Bus
	public virtual void SetSmoothFollowDistanceAndHeight(float h, float d)
	{
		// Every view starts from the default height and distance. Only the center view overrides them.
		height = 1.38f;    
		distance = 3.26f;  
		// The center view puts the camera 0.5 units behind and 4 above the target, so it looks
		// down from close range.
		if(UserPrefs.currentCameraControl == HUD.CENTER)
		{
			height = 4;
			distance = 0.5f;
		}		
		UserPrefs.mainCamera = true;  
	 }

	public virtual void onTriggerCarPositionFreeDriving()
	{
		CarControl carControl = (CarControl)GameObject.FindGameObjectWithTag("Bus").GetComponent(typeof(CarControl));
		GameObject.FindGameObjectWithTag ("Bus").rigidbody.isKinematic = true;
		// The parked bus is retagged, so later lookups of the Bus tag skip it. The three lookups
		// above all run before any new bus exists.
		GameObject.FindGameObjectWithTag ("Bus").tag = "ParkingCompleted";
		StartCoroutine(transition());
		
		Destroy (carControl);

		Instantiate (busPrefab, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		target = GameObject.FindGameObjectWithTag ("BusBody").transform;
		// Setting this after StartCoroutine still works, because the coroutine clears it only
		// after all three phases, many frames later.
		isCameraMoving = true; 

		UserPrefs.currentCameraControl = HUD.BOTTOM;
		UserPrefs.isCameraControlSelected = true;
	}
}
