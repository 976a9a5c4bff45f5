/*
 * Counts the player's soft cash up from its value before this run, computed as the current total
 * minus the coins collected. For example, a total of 800 with 50 collected counts from 750 to 800.
 */
using UnityEngine;

[RequireComponent(typeof(ValueCounterGUI))]
public class TotalSkulliesCounter : MonoBehaviour {
    public ValueCounterGUI ValueCounter;
    public float TestValue = 1000;

    void OnEnable() {
        if(ValueCounter == null) {
            ValueCounter = GetComponent<ValueCounterGUI>();
        }

        float previousTotal = TestValue-500;
        float total = TestValue;
        if(GameDataBase<GameData>.Instance != null) {
            total = GameDataBase<GameData>.Instance.PlayerSoftCash;
        }

        if(CharHelper.GetAvatarFlags() != null) {
            previousTotal = total - CharHelper.GetAvatarFlags().collectedCoins;
        }

        ValueCounter.SetValue(previousTotal, total);
        ValueCounter.enabled = true;
    }
}
