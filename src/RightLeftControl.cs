using UnityEngine;

/// <summary>
/// Sits on the left and right turn buttons of both views; move is -1 while left is held, +1 while
/// right is held and 0 when let go.
/// </summary>
public class RightLeftControl : MonoBehaviour {

	public static int move;

	void OnPress (bool isPressed) {
		if (!isPressed) {
			move = 0;
		} else if (tag == "LeftTurnSteering" || tag == "FrontLeftTurnSteering") {
			move = -1;
		} else if (tag == "RightTurnSteering" || tag == "FrontRightTurnSteering") {
			move = 1;
		}
	}
}
