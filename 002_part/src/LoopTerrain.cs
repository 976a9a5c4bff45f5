/*
 * Spins a ring of terrain segments about the X axis. When the angle passes two steps, the leading
 * segment is moved to the back of a working list, so the rotation loops endlessly. Each frame it
 * also eases a brightness value and applies it to the tinted materials and the camera background.
 * In credits the scene fades toward black while the credits materials gain an additive white.
 * Elsewhere it dims to blackBrightness while a game screen or popup is showing, and returns to
 * full brightness otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoopTerrain : MonoBehaviour
{
	public Transform[] segments;
	public List< Material > sceneMaterialsToTint;
	public List< Material > creditsFGMaterials;
	public Camera cameraToTint;

	/// <summary>
	/// Angular spacing in degrees between neighbouring segments; the segment at index j trails the
	/// leading angle by j times this.
	/// </summary>
	public float angleBetweenSegments = 22.2f;
	public float rotationSpeed = 22f;
		
	private float angle = 0f;

	public float blackBrightness = 0.2f;
	public float tintSpeed = 1f;
	private List< Transform > segmentsLoop = new List<Transform>();
	
	private Color32 startingCameraColor;
	private float brightness = 1f;
	
	public void Awake()
	{
		for(int j = 0; j < segments.Length; j++)
			segmentsLoop.Add(segments[j]);
		// The angle starts one step in, so on the first frame segment 0 sits at 22.2 and segment 1
		// at 0 with the defaults.
		angle = angleBetweenSegments;
		if(cameraToTint)
			startingCameraColor = cameraToTint.backgroundColor;
		UpdateRotation();
		UpdateTint();
	}
	
	public void Update()
	{
		UpdateRotation();
		UpdateTint();
	}
	
	private void UpdateRotation()
	{
		angle += rotationSpeed * Time.deltaTime;
		
		for(int j = 0; j < segmentsLoop.Count; j++)
			segmentsLoop[j].localRotation = Quaternion.Euler(angle - angleBetweenSegments * j, 0f, 0f);
		
		// Past 44.4 degrees, one step is subtracted and the first segment moves to the end. For
		// example, at an angle of 45 the old segment 1 stood at 22.8, and after the shift it
		// becomes segment 0 at the same 22.8, so nothing visibly jumps. The inner check resets to
		// 0 if a long frame overshoots by more than one step.
		if(angle > angleBetweenSegments * 2f)
		{
			angle -= angleBetweenSegments;
			if(angle > angleBetweenSegments * 2f)
				angle = 0f;
			
			Transform firstSegment = segmentsLoop[0];
			
			segmentsLoop.RemoveAt(0);
			segmentsLoop.Add(firstSegment);
		}

	}
	
	
	private void UpdateTint()
	{
		
		// The screen counts as in game when the transition state is not the main menu level name,
		// or when any popup is open.
		bool inGame = MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState != Loader.GetMainMenuLevelName()
			|| GUI3DPopupManager.Instance.CurrentPopup != null;
		
		bool inCredits = MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == "Credits";
		
		if(inCredits)
		{
			// Brightness moves toward 0 at tintSpeed per second. For example, at brightness 0.25
			// the materials get 0.25 white and the credits layer gets 0.75 white added. Credits
			// materials without _AddColor are only logged.
			brightness = Mathf.MoveTowards(brightness, 0f, tintSpeed * Time.deltaTime);
			Color camColor = Color32.Lerp(Color.white * 0f, startingCameraColor, brightness);
			Color matColor = Color.white * brightness;
			Color addColor = Color.white * (1f - brightness);
			MonoBehaviorSingleton<MainMenuPlayer>.Instance.HideParticles();
			for(int j = 0; j < sceneMaterialsToTint.Count; j++)
				sceneMaterialsToTint[j].SetColor ("_TintColor", matColor);
			
			for(int j = 0; j < creditsFGMaterials.Count; j++)
			{
				if(creditsFGMaterials[j].HasProperty("_AddColor"))
				{
					creditsFGMaterials[j].SetColor("_AddColor", addColor);
				} else
				{
					Debug.Log(creditsFGMaterials[j].name + " - " + creditsFGMaterials[j] + " - " + creditsFGMaterials[j].shader.name);
				}
			} 
			
			if(cameraToTint)
				cameraToTint.backgroundColor = camColor;
		}
		else
		{
			MonoBehaviorSingleton<MainMenuPlayer>.Instance.ShowParticles();
			// The target is blackBrightness (0.2 by default) while in game and 1 otherwise. The
			// camera colour blends from a blackBrightness grey at brightness 0 to the starting
			// colour at brightness 1.
			if(inGame)
				brightness = Mathf.MoveTowards(brightness, blackBrightness, tintSpeed * Time.deltaTime);
			else
				brightness = Mathf.MoveTowards(brightness, 1f, tintSpeed * Time.deltaTime);
			
			Color camColor = Color32.Lerp(Color.white * blackBrightness, startingCameraColor, brightness);
			Color matColor = Color.white * brightness;
			
			for(int j = 0; j < creditsFGMaterials.Count; j++)
			{
				if(creditsFGMaterials[j].HasProperty("_AddColor"))
				{
					// Resets the additive colour so the credits layer adds nothing outside
					// credits.
					creditsFGMaterials[j].SetColor("_AddColor", Color.black);
				}
			} 
			
			for(int j = 0; j < sceneMaterialsToTint.Count; j++)
				sceneMaterialsToTint[j].SetColor ("_TintColor", matColor);
			if(cameraToTint)
				cameraToTint.backgroundColor = camColor;
		}
	}
}
