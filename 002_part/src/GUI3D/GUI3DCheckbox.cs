using UnityEngine;

/// <summary>
/// One choice of a GUI3DOption: releasing it makes it the option's active checkbox.
/// </summary>
public class GUI3DCheckbox : GUI3DInteractiveObject
{
	public bool Checked;

	public override void OnRelease(Vector3 position)
	{
		if (!CheckEvents)
			return;
		base.OnRelease(position);
		for (var parent = transform.parent; parent != null; parent = parent.parent)
		{
			var option = parent.GetComponent<GUI3DOption>();
			if (option != null)
			{
				option.Select(this);
				return;
			}
		}
	}
}
