/*
 * Shows the avatar's current score on the sibling ValueCounterGUI, counting up from zero each time
 * the object is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(ValueCounterGUI))]
public class MetersCounter : MonoBehaviour {
    public ValueCounterGUI ValueCounter;
    public float TestValue = 1000;

    void OnEnable() {
        if(ValueCounter == null) {
            ValueCounter = GetComponent<ValueCounterGUI>();
        }

        float val = TestValue;
        val = CharHelper.GetAvatar().score.Score;

        ValueCounter.SetValue(val);
        ValueCounter.enabled = true;
    }
}
