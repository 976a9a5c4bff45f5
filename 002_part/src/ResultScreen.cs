/*
 * On the run result screen, the first Fire1 or pad-fire press snaps any running child value
 * counters to their final values. A later press, once all counters are disabled, moves to the
 * mission-complete screen or the next screen.
 */
using GUI3D;
using UnityEngine;

public class ResultScreen : MonoBehaviour
{
    public bool ForceMissionComplete;

    private ValueCounterGUI[] valueCounters;

    void OnEnable()
    {
        if(valueCounters == null) {
            valueCounters = GetComponentsInChildren<ValueCounterGUI>();
        }
    }
	
    void Update()
    {
        // Input is ignored entirely while a GUI transition is executing.
        if(valueCounters == null || MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.ExecutingTransition) {
            return;
        }
        
        if(Input.GetButtonDown("Fire1") || GUI3DPadController.CheckPadFire()) {
            bool allEnded = true;
            foreach(var counter in valueCounters) {
                if(counter.enabled) {
                    counter.SetFinalValue();
                    allEnded = false;
                }
            }

            if(allEnded) {                
                // Either ForceMissionComplete or at least one completed active mission leads to
                // GoMissionComplete; otherwise the screen goes to GoNext.
                if(ForceMissionComplete) {
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMissionComplete");
                } else if(MonoBehaviorSingleton<MissionsManager>.Instance.GetActiveMissionsCompleted() != null && 
                    MonoBehaviorSingleton<MissionsManager>.Instance.GetActiveMissionsCompleted().Count > 0) {
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMissionComplete");
                }
                else
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext");
            }
        }
    }
}
