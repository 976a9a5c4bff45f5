/*
 * Scrolls two backgrounds upward at Speed units per second, stacked one height apart, and wraps
 * each one down by twice its height when it reaches that height. Together they form an endless
 * vertical strip.
 */
using UnityEngine;

public class LoopedBackground : MonoBehaviour
{
	public GUI3DObject Background1;
	public GUI3DObject Background2;
	public float Speed = 300f;
	
	private Vector3 pos1;
	private Vector3 pos2;
	
	private void Awake()
	{
		pos1 = Background1.transform.position;
		pos2 = pos1;
		// The scaled height is ObjectSize.y times the object's own Y scale times this object's Y
		// scale. The second background starts exactly one height below the first.
		pos2.y -= Background1.ObjectSize.y * Background1.transform.localScale.y * transform.localScale.y;
	}
	
	private void Update()
	{
		pos1.y += Speed * Time.deltaTime;
		pos2.y += Speed * Time.deltaTime;
		
		float height1 = Background1.ObjectSize.y * Background1.transform.localScale.y * transform.localScale.y;
		// For example, with a height of 100, a position that reaches 100 jumps to -100. This keeps
		// it one height away from the other copy.
		if(pos1.y >= height1)
			pos1.y -= height1 * 2f;
		
		float height2 = Background2.ObjectSize.y * Background2.transform.localScale.y * transform.localScale.y;
		if(pos2.y >= height2)
			pos2.y -= height2 * 2f;
		
		Background1.transform.position = pos1;
		Background2.transform.position = pos2;
	}
}
