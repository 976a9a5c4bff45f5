using Moga;

/// <summary>
/// The MOGA game controller: whether one is connected and the buttons pressed this frame.
/// </summary>
public class MogaInput : MonoBehaviorSingleton<MogaInput>
{
	public bool IsConnected()
	{
		return Controller.Connected;
	}

	public bool GetButtonADown()
	{
		return Controller.GetButtonDown(Button.A);
	}

	public bool GetButtonBDown()
	{
		return Controller.GetButtonDown(Button.B);
	}

	public bool GetButtonSelectDown()
	{
		return Controller.GetButtonDown(Button.Select);
	}

	public bool GetButtonStartDown()
	{
		return Controller.GetButtonDown(Button.Start);
	}
}
