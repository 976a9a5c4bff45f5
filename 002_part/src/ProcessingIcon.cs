using UnityEngine;

/// <summary>
/// Pulses the x scale with a sine wave; the scale goes negative, mirroring the icon, every other
/// half cycle.
/// </summary>
public class ProcessingIcon : MonoBehaviour {

    float scaleX = 1;

	// Use this for initialization
	void Start () {
        scaleX = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 r = transform.localScale;
        r.x = scaleX * Mathf.Sin(Time.time * 6);
        transform.localScale = r;
	}
}
