/*
 * Shows the coins collected in the current run on the sibling ValueCounterGUI, counting up from
 * zero each time the object is enabled; TestValue is used when no avatar flags exist.
 */
using UnityEngine;

[RequireComponent(typeof(ValueCounterGUI))]
public class SkulliesCounter : MonoBehaviour {
    public ValueCounterGUI ValueCounter;
    public float TestValue = 1000;

    void OnEnable() {
        if(ValueCounter == null) {
            ValueCounter = GetComponent<ValueCounterGUI>();
        }

        float collected = TestValue;
        if(CharHelper.GetAvatarFlags() != null) {
            collected = CharHelper.GetAvatarFlags().collectedCoins;
        }

        ValueCounter.SetValue(collected);
        ValueCounter.enabled = true;
    }
}
