using UnityEngine;

/// <summary>
/// One mission of the list: its name, with its count filled in.
/// </summary>
public class MissionGUI : MonoBehaviour
{
	public GUI3DText Name;

	public void UpdateMission(Mission m)
	{
		Name.Text = m.ReplaceWildcardsInName(m.GetName());
	}
}
