using UnityEngine;


/// <summary>
/// Class to display highscore GUI
/// </summary>
public class MainMenuHighscoreGUI : MonoBehaviorSingletonGUI3D<MainMenuHighscoreGUI>
{
	/// <summary>
	/// Overrided Initialize method
	/// </summary>
	protected override void Initialize()
	{	
		RefreshHighscore();
	}
	
	/// <summary>
	/// Destroy method
	/// </summary>
	protected override void Destroy()
	{
	}
	
	GUI3DText text;
	/// <summary>
	/// The text component is looked up lazily so calls made before it exists do nothing.
	/// </summary>
	public void RefreshHighscore()
	{
		if(text == null)
		{
			text = GetComponent<GUI3DText>();
		}
		
		if(text != null)
		{
			text.Number = GameDataBase<GameData>.Instance.GetHighscore();
		}
	}
}
