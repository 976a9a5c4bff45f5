/*
 * Shows a tap-to-play panel while the GUI sits in the main menu state with no popup open, and
 * starts the game from it. Each frame, Update drives the sibling GUI3DTransition. It plays the
 * intro when the panel should show and the outro when a popup appears, the state changes, or a
 * transition is running. While the panel is fully shown, joystick button 11, the MogaInput start
 * button, or a pad fire without stick movement selects the saved location and difficulty and
 * executes LoadInGame.
 */
using UnityEngine;

public class TapToPlayPanelEnabler : MonoBehaviour 
{
    public GUI3DText text;

    GUI3DTransition transition;
    GUI3DPadController pad;

    void OnEnable()
    {
        if(transition == null)
        {
            transition = GetComponent<GUI3DTransition>();
        }
        
        // The pad controller is looked up on each enable from the GUI3DManager object; Update uses
        // it without a null check, so that object must carry one.
        pad = MonoBehaviorSingleton<GUI3DManager>.Instance.GetComponent<GUI3DPadController>();
    }
    void OnDisable()
    {
    }

    void Update()
    {
        if(MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == Loader.GetMainMenuLevelName() && !MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.ExecutingTransition)
        {
            if(transition.CurrentState != GUI3DTransition.States.Show && GUI3DPopupManager.Instance.CurrentPopup == null)
            {
                transition.StartIntroTransition();                
            }
            else if(transition.CurrentState != GUI3DTransition.States.Hide && GUI3DPopupManager.Instance.CurrentPopup != null)
            {
                transition.StartOutroTransition();
            }
        }
        else if(transition.CurrentState != GUI3DTransition.States.Hide && transition.CurrentState != GUI3DTransition.States.Outro)
        {
            // This branch runs outside the menu state or during a transition. The outro starts
            // only if the panel is not already hiding or hidden, so it is not restarted every
            // frame.
            transition.StartOutroTransition();
        }

        bool joyMoved = pad.HasMovedStick();
		bool joyFire = Input.GetKeyDown(KeyCode.JoystickButton11);
        joyFire = joyFire || (MonoBehaviorSingleton<MogaInput>.Instance.IsConnected() && MonoBehaviorSingleton<MogaInput>.Instance.GetButtonStartDown());
        if(transition.CurrentState == GUI3DTransition.States.Show)
        {
            // Stick movement in the same frame suppresses pad fire, but not the joystick or start
            // buttons.
            if(joyFire || ((GUI3DPadController.CheckPadFire() && !joyMoved) ) )
            {
                LevelStartPreferences.SelectLocation(LevelStartPreferences.Location, LevelStartPreferences.Difficulty);
                
                // On the first play, when PlaysCount is 0, the tutorial flag is set before the
                // level loads.
                if(ConfigParams.Instance.PlaysCount == 0){
                    LevelStartPreferences.SetStartTutorialFlag();
                }
                
                MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.ExecuteTransition("LoadInGame");
            }
        }
    }
}
