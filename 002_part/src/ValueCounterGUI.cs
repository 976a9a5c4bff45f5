/*
 * Animates a number on the sibling GUI3DText from a start value up to a target over about Timer
 * seconds, advancing at a fixed rate each Update scaled by the GUI manager's delta time. It
 * disables itself and raises OnFinalValueReachedEvent when the target is reached, or when
 * SetFinalValue jumps there, so callers treat a disabled counter as finished.
 */
using UnityEngine;
using GUI3D;

public class ValueCounterGUI : MonoBehaviour {

    public delegate void OnFinalValueReached(ValueCounterGUI counter);

    public OnFinalValueReached OnFinalValueReachedEvent;

    public float Timer = 2;

    float val;
    float interpolation;
    float counter;
    float lastCounter;
    GUI3DText text;
    
    void Awake() {
    }

    void OnEnable() {
        if(text == null) {
            text = GetComponent<GUI3DText>();
        }

        text.Text = StringUtil.FormatNumbers((int)counter);
    }

    public void SetFinalValue() {
        counter = val;
        text.Text = StringUtil.FormatNumbers((int)counter);

        if(OnFinalValueReachedEvent != null) {
            OnFinalValueReachedEvent(this);
        }

        enabled = false;
    }

    public void SetValue(float val) {
        this.val = val;
        // This is the rate per second. For example, a value of 1000 with Timer 2 gives 500 per
        // second, starting from 0.
        interpolation = val / Timer;
        counter = 0;
    }

    public void SetValue(float fromVal, float toVal) {
        this.val = toVal;
        interpolation = (toVal-fromVal) / Timer;
        if(text == null) {
            text = GetComponent<GUI3DText>();
        }
        
        text.Text = StringUtil.FormatNumbers((int)fromVal);
        counter = fromVal;
    }

    void Update() {
        counter = counter + (interpolation * MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime);
        // Arrival is checked only upward, so a target at or below the start value, such as 0, ends
        // on the first Update.
        if(counter >= val) {
            counter = val;
            if(OnFinalValueReachedEvent != null) {
                OnFinalValueReachedEvent(this);
            }
            enabled = false;            
        }

        // The text is rewritten only when the counter has changed since the last frame.
        if(lastCounter != counter) {
            text.Text = StringUtil.FormatNumbers((int)counter);
            lastCounter = counter;
        }
    }
}
