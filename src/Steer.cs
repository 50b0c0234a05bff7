using UnityEngine;

/// <summary>
/// Sits on each drive control of both views; the object's tag, or the name "BrakeButton", decides
/// its role. NGUI delivers the touches as OnPress, OnClick and OnDrag, and the state is static so
/// CarControl and ReverseSoundManager can read it.
/// </summary>
public class Steer : MonoBehaviour {

	public static bool forward;
	public static bool back;
	public static bool brake;
	public static bool reverse;
	// How far the wheel is turned: negative is left, positive right, never past ±maxMovementTimer.
	public static float timer;
	public const float maxMovementTimer = 1;
	// Wheel turn per dragged pixel.
	const float dragFactor = 0.01f;

	void OnPress (bool isPressed) {
		if (tag == "Accelerator" || tag == "FrontAccelerator") {
			forward = isPressed;
		} else if (tag == "Brake" || tag == "FrontBrake") {
			back = isPressed;
		} else if (gameObject.name == "BrakeButton") {
			brake = isPressed;
		} else if ((tag == "Steering" || tag == "FrontSteering") && !isPressed) {
			// The wheel springs back to the centre when let go.
			timer = 0;
		}
	}

	void OnClick () {
		if (tag == "GearBase" || tag == "FrontGearBase") {
			reverse = !reverse;
		}
	}

	void OnDrag (Vector2 delta) {
		if (tag == "Steering" || tag == "FrontSteering") {
			timer = Mathf.Clamp (timer + delta.x * dragFactor, -maxMovementTimer, maxMovementTimer);
		}
	}
}
