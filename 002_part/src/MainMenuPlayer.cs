/*
 * Builds and animates the main menu character. Rebuild gets a body from CharBuilder, parents it
 * here at 0.444 scale on the CharOverlay layer and moves the snow particles onto its snowboard. It
 * then registers the body's material instances with LoopTerrain for tinting and hands the body to
 * MainMenuGrimmy as its target. Rebuild runs at startup and on any shop equip. It also runs on an
 * unequip not followed by another equip, and on quality changes. Update sways the body in cycles
 * with randomly chosen speed, amplitude and offset.
 */
using UnityEngine;

public class MainMenuPlayer : MonoBehaviorSingleton<MainMenuPlayer>
{
	private Animator headAnim;
	private Animator playerAnim;
	private float amplitudeVelocity = 0f;
	private float timeMultiplierVelocity = 0f;
	public LoopTerrain terrain;
	
	private float offset = 0f;
	private float offsetTarget = 0f;
	private float offsetVelocity = 0f;
	
	private float timeCounter = 0f;
	private int cycles = 0;
	
	private float amplitude = 1f;
	private float amplitudeTarget = 1f;
	
	private float timeMultiplier = 1f;
	private float timeMultiplierTarget = 6f;
	
	public float maxDisplacement = 3f;	
	public float maxOffset = 1.5f;	
	
	public ParticleSystem snowfall;
	public Light dirLight;
	
	public Shader mainMenuShader;
	public Shader highQualityMainMenuShader;

	public Shader[] ignoredShaders;
	
	[HideInInspector]
	public GameObject body;
	
	protected override void Initialize ()
	{
		// The shop listeners are added after the first build, so later equips replace the body
		// built here.
		Rebuild();
		
		MonoBehaviorSingletonCreate<global::Shop>.Instance.AddEquipEventListener(OnEquip);
		MonoBehaviorSingletonCreate<global::Shop>.Instance.AddUnequipEventListener(OnUnequip);
	}
	
	
	private bool reloadShader = false;
	protected void Rebuild ()
	{
		Debug.Log(QualityManager.GetQuality ());
		
		if(snowfall)
			snowfall.gameObject.SetActive(true);
		if(dirLight)
			dirLight.gameObject.SetActive(true);

		if(body)
		{
			// With SHOW_ONLY_FRED set, an existing body is kept unless a shader reload was
			// requested through OnQualityChanged.
			if(!reloadShader && CharBuilder.SHOW_ONLY_FRED)
				return;
			// The particles live under the old body's snowboard. They are pulled back under this
			// object first, or destroying the body would destroy them too.
			backParticles.transform.parent = transform;
			frontParticles.transform.parent = transform;
			
			backParticles.transform.localPosition = Vector3.zero;
			frontParticles.transform.localPosition = Vector3.zero;
			
			UnityEngine.Object.Destroy(body);
		}
		
		
		PlayerDummy player = MonoBehaviorSingleton<CharBuilder>.Instance.BuildMainMenuPlayer(true, reloadShader);
		Vector3 originalScale = player.body.transform.localScale;
		player.body.transform.parent = transform;
		player.body.transform.localPosition = Vector3.zero;
		player.body.transform.localRotation = Quaternion.identity;
		player.body.transform.localScale = Vector3.Scale(originalScale, Vector3.one * 0.444f);
		SetLayerRecursively(player.body.gameObject, LayerMask.NameToLayer("CharOverlay"));
		
		playerAnim = player.body.GetComponent<Animator>();
		headAnim = player.head.GetComponent<Animator>();
		
		if(backParticles)
		{
			backParticles.transform.parent = player.snowboard.transform;
			backParticles.transform.localRotation = Quaternion.Euler(Vector3.right * 330f + Vector3.up * 180f);
			backParticles.SetActive(true);
		}
		
		if(frontParticles)
		{
			frontParticles.transform.parent = player.snowboard.transform;
			frontParticles.transform.localPosition = Vector3.forward * 2.2f;
			frontParticles.transform.localRotation = Quaternion.Euler(Vector3.right * 330f + Vector3.up * 180f);
			frontParticles.SetActive(true);
		}
		
		body = player.body;
		
		// Cleared so that only the rebuild requested by OnQualityChanged reloads shaders.
		reloadShader = false;
		AddMaterialsToTint(body.transform);
		
		MonoBehaviorSingleton<MainMenuGrimmy>.Instance.target = body;
		// Only the body is kept, since it has already been reparented here. The wrapper object
		// from CharBuilder is discarded.
		UnityEngine.Object.Destroy(player.gameObject);
	}
	
	public GameObject backParticles;
	public GameObject frontParticles;

	public void HideParticles()
	{
		// The activeSelf checks avoid repeated SetActive calls, because LoopTerrain calls these
		// methods every frame.
		if(backParticles.activeSelf)
			backParticles.SetActive(false);
		if(frontParticles.activeSelf)
			frontParticles.SetActive(false);
	}
	public void ShowParticles()
	{
		if(!backParticles.activeSelf)
			backParticles.SetActive(true);
		if(!frontParticles.activeSelf)
			frontParticles.SetActive(true);
	}
		

	
	protected void AddMaterialsToTint(Transform t)
	{
		if(!t)
			return;
		Material mat = null;
		if(t.gameObject.GetComponent<Renderer>() && t.gameObject.GetComponent<Renderer>().sharedMaterial 
			&& !t.gameObject.GetComponent<ParticleSystem>())
		{
			mat = t.gameObject.GetComponent<Renderer>().material;
		}

		// Walks the hierarchy recursively. The Renderer.material getter returns a per-renderer
		// instance, so tinting it leaves shared assets unchanged. Contains keeps the same instance
		// from being listed twice.
		if(t.gameObject.GetComponent<Renderer>() && t.gameObject.GetComponent<Renderer>().sharedMaterial)
		{
			if(mat == null)
				mat = t.gameObject.GetComponent<Renderer>().material;
			if(!terrain.sceneMaterialsToTint.Contains(mat))
				terrain.sceneMaterialsToTint.Add(mat);
			if(!terrain.creditsFGMaterials.Contains(mat))
				terrain.creditsFGMaterials.Add(mat);
		}
		for(int j = 0; j < t.childCount; j++)
			AddMaterialsToTint(t.GetChild(j));
	}
	
	
	public void ForceLook()
	{
		// Cleared again at the start of the next sway cycle in Update.
		playerAnim.SetBool("reaperClose", true);
	}
	
	public void OnUnequip (global::ItemInfo item, bool equipNext)	
	{
		// When equipNext is true, the rebuild is left to OnEquip for the item that follows.
		if(!equipNext)
		{
			Rebuild();
		}
	}
	
	public void OnEquip (global::ItemInfo item)	
	{
		Rebuild ();
	}

	public void OnQualityChanged()
	{
		reloadShader = true;
		Rebuild();
	}
	
	public void SetLayerRecursively(GameObject go, int layer )
	{
		if(!go)
			return;
		go.layer = layer;
		// Enumerating a Transform yields its direct children; the recursion covers deeper levels.
		foreach (var child in go.transform)
		{
			SetLayerRecursively( ((Transform)child).gameObject, layer);
		}
	}
	
	public void Update()
	{
		if(!playerAnim || !headAnim)
		{
			Debug.LogError("No animator in main menu player");
			return;
		}
		timeCounter += Time.deltaTime * timeMultiplier;
		
		// One sway cycle is 2π of timeCounter, and timeMultiplier sets its speed. New targets are
		// drawn at each cycle's end. The multiplier goes to 1–7, and the amplitude to (1 to
		// 1+maxDisplacement)·(1−m/7). For example, with m = 6, a random value of 0.5 and
		// maxDisplacement 3, the amplitude is 2.5/7 ≈ 0.36, so faster cycles sway less.
		if(timeCounter > Mathf.PI * 2f)
		{
			cycles++;
			timeCounter = 0f;
			
			timeMultiplierTarget = Random.value * 6f + 1f;
			amplitudeTarget = (Random.value * maxDisplacement + 1f) * (1f - timeMultiplierTarget / 7f);
			// On every fifth cycle the side offset is redrawn within ±maxOffset/2, which is ±0.75
			// by default.
			if(cycles % 5 == 0)
				offsetTarget = (Random.value - 0.5f) * maxOffset;
			
			playerAnim.SetBool("reaperClose", false);
			
			// On every third cycle, if the multiplier is above 4, the reaper-close look is turned
			// on with a 75% chance.
			if(cycles % 3 == 0 && timeMultiplierTarget > 4f)
				playerAnim.SetBool("reaperClose", Random.value > 0.25f);
		}
		
		timeMultiplier = MathUtils.SmoothDamp(timeMultiplier, timeMultiplierTarget, ref timeMultiplierVelocity, 0.35f);
		
		offset = MathUtils.SmoothDamp(offset, offsetTarget, ref offsetVelocity, 3f);
		amplitude = MathUtils.SmoothDamp(amplitude, amplitudeTarget, ref amplitudeVelocity, 0.32f);
		
		float time = Mathf.Sin(timeCounter);
		float time2 = Mathf.Sin(timeCounter + Mathf.PI * 0.125f * timeMultiplier);
		float time3 = Mathf.Cos(timeCounter + Mathf.PI * 0.125f * timeMultiplier);
		
		// The body moves sideways by sin·0.2·amplitude plus offset. It yaws by up to 12·amplitude
		// degrees with a phase lead of π/8 times the multiplier.
		body.transform.localPosition = Vector3.right * (time * 0.2f * amplitude + offset);
		body.transform.localRotation = Quaternion.Euler(Vector3.up * time2 * 12f * amplitude);
		
		// On even cycles the head look direction is updated only on rare frames. This needs a 10%
		// roll and an amplitude above a random 0–4.
		if(cycles % 2 == 0 && Random.value > 0.9f && amplitude > Random.value * 4f)
			headAnim.SetFloat("lookDirection", time);

		playerAnim.SetFloat("trackRotation", time3 * amplitude * 15f);
	}
	
	[System.Serializable]
	public class HQMaterialReplacement
	{
		public Renderer renderer;
		public Material low;
		public Material high;
	}
	
	public HQMaterialReplacement[] replacements;
}
