/*
 * Moves a pursuing figure behind the menu player's body and cycles it between ready and strike
 * states. The readyToStrike flag is read by MainMenuCamera, and each strike calls
 * MainMenuPlayer.ForceLook. The figure tracks the target's X position, sways sideways, and swings
 * forward and back with a dip in height. Nothing happens until both a target and an Animator are
 * present.
 */
using UnityEngine;

public class MainMenuGrimmy : MonoBehaviorSingleton<MainMenuGrimmy>
{
	[HideInInspector]
	public GameObject target;
	
	private Animator anim;
	private Vector3 originalOffset;
	
	private float offset = 0f;
	private float offsetVel = 0f;

	private float frontDistance = 0f;
	private float frontVel = 0f;
	
	[HideInInspector]
	public bool readyToStrike = false;
	
	[HideInInspector]
	public bool strike = false;
	
	private float nextReadyTime = 0f;
	private float nextStrikeTime = 0f;
	
	private float timeCounter = 0f;

	public void Start()
	{	
		originalOffset = transform.position;
		anim = gameObject.GetComponent<Animator>();
	}
	
	public void Update ()
	{
		if(target && anim)
		{
			timeCounter += Time.deltaTime;
			// Both timers start at 0, so the first active frame strikes at once. After that the
			// figure is ready once nextReadyTime passes, which is 10 to 20 seconds. It strikes
			// once a further nextStrikeTime of 1 to 5 seconds has passed.
			if(timeCounter > nextReadyTime)
			{
				readyToStrike = true;
				strike = false;
			}
			
			if(timeCounter > nextReadyTime + nextStrikeTime)
			{
				timeCounter = 0f;
				
				nextReadyTime = UnityEngine.Random.value * 10f + 10f;
				nextStrikeTime = UnityEngine.Random.value * 4f + 1f;
			
				strike = true;
				readyToStrike = false;
				MonoBehaviorSingleton<MainMenuPlayer>.Instance.ForceLook();
			}
			
			// Ready pulls the figure to -6 and otherwise it sits at +6. The height term (d/6)²·2−2
			// is 0 at ±6 and -2 at 0, so the figure dips while crossing.
			frontDistance = MathUtils.SmoothDamp(frontDistance, readyToStrike ? -6f : 6f, ref frontVel, 0.3f);
			
			offset = MathUtils.SmoothDamp(offset, (target.transform.position.x - (originalOffset.x + offset)) * 2f, ref offsetVel, 0.5f);
			// Adds a side-to-side wobble of ±0.5 at 5 radians per second.
			float sinus = Mathf.Sin(Time.time * 5f) * 0.5f;
			transform.position = originalOffset + Vector3.right * (offset + sinus) + Vector3.forward * frontDistance
				 + Vector3.up * ((Mathf.Pow(frontDistance / 6f, 2f) * 2f) - 2f);
			anim.SetBool("strike", strike);
			
			anim.SetBool("ready", readyToStrike);
		}
	}
}
