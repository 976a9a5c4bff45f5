using UnityEngine;

/// <summary>
/// The game pad's view of the GUI: the fire button, and the stick when it is pushed past
/// DeadZone. A disabled controller reports no stick movement.
/// </summary>
public class GUI3DPadController : MonoBehaviour
{
	public float DeadZone = 0.5f;

	public static bool CheckPadFire()
	{
		return Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Joystick1Button0);
	}

	public bool HasMovedStick()
	{
		return enabled && (Mathf.Abs(Input.GetAxis("Horizontal")) > DeadZone || Mathf.Abs(Input.GetAxis("Vertical")) > DeadZone);
	}
}
