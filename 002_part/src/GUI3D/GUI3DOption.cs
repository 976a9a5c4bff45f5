using System;
using UnityEngine;

/// <summary>
/// A group of checkboxes (its children) of which one is checked at a time.
/// </summary>
public class GUI3DOption : MonoBehaviour
{
	public event Action<GUI3DOnOptionChangedEvent> OptionChangedEvent;

	/// <summary>
	/// Checks the checkbox, unchecks the others and reports the change; choosing the checked one
	/// again changes nothing.
	/// </summary>
	public void Select(GUI3DCheckbox checkbox)
	{
		if (checkbox.Checked)
			return;
		foreach (var other in GetComponentsInChildren<GUI3DCheckbox>(true))
			other.Checked = other == checkbox;
		if (OptionChangedEvent != null)
			OptionChangedEvent(new GUI3DOnOptionChangedEvent(checkbox));
	}
}
