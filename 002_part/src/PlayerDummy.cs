using UnityEngine;

/// <summary>
/// A built rider: its body, the head on it and the snowboard under it.
/// </summary>
public class PlayerDummy : MonoBehaviour
{
	public GameObject body;
	public GameObject head;
	public GameObject snowboard;
}
