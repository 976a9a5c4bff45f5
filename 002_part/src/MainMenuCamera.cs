/*
 * Gives the menu camera a slow random sway around its starting pose. About every 27 frames it
 * picks a new random unit direction. Position and rotation then ease toward it with a smooth damp.
 * The field of view narrows to 56 while MainMenuGrimmy is ready to strike and returns to 60
 * otherwise. Every frame the rendering path of this camera and of the optional second camera
 * follows the current shading quality.
 */
using UnityEngine;

public class MainMenuCamera : MonoBehaviour
{
	public Camera grimmyCamera;
	private Vector3 posVel = Vector3.zero;
	private Vector3 rotVel = Vector3.zero;
	public float noiseMagnitude = 2f;
	private Vector3 nextRandom = Vector3.zero;
	private Vector3 rotNoise = Vector3.zero;
	private Vector3 posDisplacement = Vector3.zero;
	private Vector3 originalPosition = Vector3.zero;
	private Vector3 originalRotation = Vector3.zero;
	
	public void Start()
	{
		originalPosition = transform.position;
		originalRotation = transform.rotation.eulerAngles;
	}
	
	private float fovVelocity;
	private int frameCounter;
	private void Update()
	{
		if(GetComponent<Camera>())
		{
			// The counter runs 0 through 26 and then wraps, so a new random target is drawn once
			// every 27 frames.
			frameCounter = frameCounter > 25 ? 0 : frameCounter + 1;
			if(frameCounter == 0)
				nextRandom = UnityEngine.Random.onUnitSphere;
			
			
			
			bool readyToStrike = MonoBehaviorSingleton<MainMenuGrimmy>.Instance.readyToStrike;
			
			GetComponent<Camera>().fieldOfView = MathUtils.SmoothDamp(GetComponent<Camera>().fieldOfView, readyToStrike ? 56f : 60f, ref fovVelocity, 0.05f);
			
			// Displacement has length noiseMagnitude, 2 by default. Position receives a quarter of
			// it, so up to 0.5 units, and rotation uses it directly as degrees.
			Vector3 displacement = nextRandom * noiseMagnitude;
			
			posDisplacement = Vector3.SmoothDamp(posDisplacement, displacement * 0.25f, ref posVel, 0.5f);
			
			transform.position = originalPosition + posDisplacement;
			
			rotNoise = Vector3.SmoothDamp(rotNoise, displacement * 1f, ref rotVel, 0.5f);
			
			transform.rotation = Quaternion.Euler(originalRotation + rotNoise);
			
			// Applied each frame, so a quality change takes effect without rebuilding the cameras.
			if(QualityManager.HasHighQualityShading())
			{
			  	GetComponent<Camera>().renderingPath = RenderingPath.Forward;
				if(grimmyCamera)
					grimmyCamera.renderingPath = RenderingPath.Forward;
			}
			else
			{
			  	GetComponent<Camera>().renderingPath = RenderingPath.VertexLit;
				if(grimmyCamera)
					grimmyCamera.renderingPath = RenderingPath.VertexLit;
			}
		}
	}
}
