/// <summary>
/// Carries the checkbox that GUI3DOption.Select has just checked to OptionChangedEvent listeners.
/// </summary>
public class GUI3DOnOptionChangedEvent
{
	public readonly GUI3DCheckbox ActiveCheckbox;

	public GUI3DOnOptionChangedEvent(GUI3DCheckbox activeCheckbox)
	{
		ActiveCheckbox = activeCheckbox;
	}
}
