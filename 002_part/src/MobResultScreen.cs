/*
 * Drives the result screen after a mob run. On enable it shows the won or lost text. On each
 * Fire1, pad-fire or Escape press it either snaps still-running child value counters to their
 * final values or, once all have finished, moves on. A won mob opens one of two popups depending
 * on whether its qualification target is reached, and a lost one goes to the try-again screen.
 * waitingPopup blocks input while a popup is open, and ignoreGoNext blocks it after the popup
 * closes until the next enable.
 */
using UnityEngine;
using GUI3D;

public class MobResultScreen : MonoBehaviour
{
    public GUI3DText mobWonText;
    public GUI3DText mobLostText;

    private ValueCounterGUI[] valueCounters;
    private bool waitingPopup;
    private bool ignoreGoNext;

    void OnEnable()
    {
        if(valueCounters == null) {
            valueCounters = GetComponentsInChildren<ValueCounterGUI>();
        }
        if(MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMobWon) {
            mobWonText.SetVisible(true);
            mobLostText.SetVisible(false);
        } else {
            mobWonText.SetVisible(false);
            mobLostText.SetVisible(true);
        }

        ignoreGoNext = false;
    }

    void Update()
    {
        if(valueCounters == null || waitingPopup || ignoreGoNext) {
            return;
        }

        if(Input.GetButtonDown("Fire1") || GUI3DPadController.CheckPadFire() || Input.GetKeyDown(KeyCode.Escape)) {
            // The first press only finishes the animations: SetFinalValue disables each counter,
            // so a later press finds allEnded true and advances.
            bool allEnded = true;
            foreach(var counter in valueCounters) {
                if(counter.enabled) {
                    counter.SetFinalValue();
                    allEnded = false;
                }
            }

            if(allEnded) {
                if(MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMobWon) {
                    waitingPopup = true;
                    // Fewer qualifications than the objective means more runs are needed. For
                    // example, 2 of 3 asks to play again, while 3 of 3 shows the completed popup.
                    if(MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.QualifCurrent < 
                        MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob.QualifObjective)
                    {
                        GUI3DPopupManager.Instance.ShowPopup("MobQualifiedPlayAgain", OnMobQualifiedPlayAgainClose);
                    } else {
                        GUI3DPopupManager.Instance.ShowPopup("MobQualifiedCompleted", OnMobQualifiedClose);
                    }
                } 
                else {
                    MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoTryAgain");
                }
            }
        }
    }

    void OnMobQualifiedPlayAgainClose(GUI3DPopupManager.PopupResult popupResult)
    {
        // This guard turns any close callback after the first into a no-op.
        if(waitingPopup) {
            waitingPopup = false;
            ignoreGoNext = true;
            if(popupResult == GUI3DPopupManager.PopupResult.Yes) {            
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoHud");
                // The screen fades to white. OnFadeOutComplete then unpauses and resets the game
                // before fading back in, so the reset happens while the screen is covered.
                CameraFade.Instance.alphaColor = Color.white;
                CameraFade.Instance.FadeOut(0.3f, OnFadeOutComplete);
            } else {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadMainMenu");
            }
        }
    }

    private void OnFadeOutComplete()
    {
        MonoBehaviorSingleton<PauseManager>.Instance.SetPause(false);
        MonoBehaviorSingleton<GameLogic>.Instance.Reset();
        CameraFade.Instance.FadeIn(0.3f);
    }

    void OnMobQualifiedClose(GUI3DPopupManager.PopupResult popupResult)
    {
        // Closing the completed popup returns to the main menu whatever the answer.
        waitingPopup = false;
        ignoreGoNext = true;
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("LoadMainMenu");
    }
}
