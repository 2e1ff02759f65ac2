/*
 * Declares four screen-corner placements and callback signatures for joystick movement and finger
 * touch and lift events.
 */
using UnityEngine;

public enum PlacementSnap {
	leftTop = 0,
	leftBottom = 1,
	rightTop = 2,
	rightBottom = 3,
}

public delegate void JoystickMoveEventHandler(Vector3 relativeVector);
public delegate void FingerTouchedEventHandler();
public delegate void FingerLiftedEventHandler();
