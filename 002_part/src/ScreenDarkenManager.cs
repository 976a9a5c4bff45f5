/*
 * Sets the scene brightness on every state change of the sibling GUI3DTransitionManager: full
 * brightness during the tutorial or the Hud, TutorialHud, IntroHud and NoHud states, and 0.2 in
 * every other state.
 */
using GUI3D;
using UnityEngine;

public class ScreenDarkenManager : MonoBehaviour 
{
    GUI3DTransitionManager transMgr = null;

    void OnEnable()
    {
        if(transMgr == null) {
            transMgr = GetComponent<GUI3DTransitionManager>();
        }

        if(transMgr != null) {
            transMgr.OnChangeState += OnChangeState;
        }
    }

    void OnDisable()
    {
        if(transMgr != null) {
            transMgr.OnChangeState -= OnChangeState;
        }
    }

    void OnChangeState(string state) 
    {
        bool weatherIsActive = (MonoBehaviorSingleton<WeatherManager>.Instance.ActiveWeather != null);
        // An active tutorial keeps full brightness whatever the state. The third argument is false
        // here, and elsewhere it is true only when no weather is active.
        if(MonoBehaviorSingleton<TrackManager>.Instance != null && MonoBehaviorSingleton<TrackManager>.Instance.TutorialActive) {
            MonoBehaviorSingleton<LightingManager>.Instance.SetBrightness(1, 0.1f, false);
        }
        else if(state == "Hud" || state == "TutorialHud" || state == "IntroHud" || state == "NoHud") {
            MonoBehaviorSingleton<LightingManager>.Instance.SetBrightness(1, 0.1f, !weatherIsActive);
        }
        else {
            MonoBehaviorSingleton<LightingManager>.Instance.SetBrightness(0.2f, 0.1f, !weatherIsActive);
        }
    }
}
