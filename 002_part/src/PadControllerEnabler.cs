/*
 * Turns the GUI3DPadController on the same object off while the transition manager is in the Hud,
 * IntroHud, TutorialHud or Resurrect state, and back on in every other state; it subscribes once,
 * in Awake.
 */
using UnityEngine;
using GUI3D;

public class PadControllerEnabler : MonoBehaviour
{
    private GUI3DPadController padController;

    void Awake()
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.OnChangeState += OnChangeState;
        padController = GetComponent<GUI3DPadController>();
    }

    void OnChangeState(string state)
    {
        if(state == "Hud" || state == "IntroHud" || state == "TutorialHud" || state == "Resurrect") {
            if(padController != null) {
                padController.enabled = false;
            }
        } 
        else {
            if(padController != null) {
                padController.enabled = true;
            }
        }
    }
}
