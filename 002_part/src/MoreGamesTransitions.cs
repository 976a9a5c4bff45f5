/*
 * On start, takes the sibling GUI3DTransitionManager if none is assigned. It then adds a
 * scene-loading transition from the MoreGames state, named LoadMainMenu, whose target is the main
 * menu level.
 */
using UnityEngine;

public class MoreGamesTransitions : MonoBehaviour 
{

    public GUI3DTransitionManager TransitionManager;

	void Start() 
    {
        if(TransitionManager == null)
        {
            TransitionManager = GetComponent<GUI3DTransitionManager>();
        }
        TransitionManager.AddLoadSceneTransition("MoreGames", "LoadMainMenu", true, Loader.GetMainMenuLevelName(), true, true, true);
    }  
}
