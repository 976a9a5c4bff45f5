/*
 * Plays a pop-in GUI sound when a pop-front transition on the same object starts its In state. It
 * uses the in-game or menu sound id depending on which sound list is active. The component
 * subscribes to the transition's start event while enabled and unsubscribes when disabled.
 */
using UnityEngine;
using GUI3D;

public class PopFrontSound : MonoBehaviour
{
    public GUI3DPopFrontTransition transition;

    private void OnEnable()
    {
        if(transition == null) {
            transition = GetComponent<GUI3DPopFrontTransition>();
        }

        if(transition != null) {
            transition.TransitionStartEvent += OnStartTransition;

            // Covers a transition that is already in its In state when this component is enabled,
            // since its start event has already passed.
            if(transition.CurrentState == GUI3DTransition.States.In) {
                PlaySound(transition.CurrentState);
            }
        }
    }

    private void OnDisable()
    {
        if(transition == null) {
            transition = GetComponent<GUI3DPopFrontTransition>();
        }

        if(transition != null) {
            transition.TransitionStartEvent -= OnStartTransition;
        }
    }

    private void PlaySound(GUI3DTransition.States state)
    {   
        // Other states stay silent. The in-game list is checked first, and if neither list is
        // active, nothing plays.
        if(state == GUI3DTransition.States.In && MonoBehaviorSingleton<SoundManager>.Instance != null) 
        {
            if(MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListInGame")) {
                MonoBehaviorSingleton<SoundManager>.Instance.PlayGui(SndIdInGame.SND_POP_IN);
            }
            else if(MonoBehaviorSingleton<SoundManager>.Instance.IsSoundListActive("SoundListMenu")) {
                MonoBehaviorSingleton<SoundManager>.Instance.PlayGui(SndIdMenu.SND_MENU_POP_IN);
            }
        }
    }

    private void OnStartTransition(GUI3DOnTransitionStartEvent evt)
    {
        PlaySound(((GUI3DTransition)evt.Target).CurrentState);
    }
}
