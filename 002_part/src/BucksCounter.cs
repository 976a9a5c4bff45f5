/*
 * Shows the bucks collected in the current run on the sibling ValueCounterGUI, counting up from
 * zero each time the object is enabled; TestValue is used when no avatar flags exist.
 */
using UnityEngine;

[RequireComponent(typeof(ValueCounterGUI))]
public class BucksCounter : MonoBehaviour {
    public ValueCounterGUI ValueCounter;
    public float TestValue = 1000;

    void OnEnable() {
        if(ValueCounter == null) {
            ValueCounter = GetComponent<ValueCounterGUI>();
        }

        float collected = TestValue;
        if(CharHelper.GetAvatarFlags() != null) {
            collected = CharHelper.GetAvatarFlags().collectedBucks;
        }

        ValueCounter.SetValue(collected);
        ValueCounter.enabled = true;
    }
}
