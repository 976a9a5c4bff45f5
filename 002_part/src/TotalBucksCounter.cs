/*
 * Counts the player's hard cash up from its value before this run, computed as the current total
 * minus the bucks collected. For example, a total of 1200 with 200 collected counts from 1000 to
 * 1200.
 */
using UnityEngine;

[RequireComponent(typeof(ValueCounterGUI))]
public class TotalBucksCounter : MonoBehaviour {
    public ValueCounterGUI ValueCounter;
    public float TestValue = 1000;

    void OnEnable() {
        if(ValueCounter == null) {
            ValueCounter = GetComponent<ValueCounterGUI>();
        }

        float previousTotal = TestValue-500;
        float total = TestValue;
        if(GameDataBase<GameData>.Instance != null) {
            total = GameDataBase<GameData>.Instance.PlayerHardCash;
        }

        if(CharHelper.GetAvatarFlags() != null) {
            previousTotal = total - CharHelper.GetAvatarFlags().collectedBucks;
        }

        ValueCounter.SetValue(previousTotal, total);
        ValueCounter.enabled = true;
    }
}
