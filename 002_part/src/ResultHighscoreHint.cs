/*
 * Starts the hint transition when the score counter reaches its final value and the avatar's score
 * is at least its highscore.
 */
using UnityEngine;
using GUI3D;

public class ResultHighscoreHint : MonoBehaviour {

    public ValueCounterGUI scoreCounter;
    public GUI3DTransition hintTransition;

    bool attached;

    public void OnEnable() {
        if(scoreCounter && !attached) {
            scoreCounter.OnFinalValueReachedEvent += OnFinalValueReached;
        }
        // The attached flag keeps later enables from adding the handler a second time; the handler
        // is removed only in OnDestroy.
        attached = true;
    }

    public void OnDestroy() {
        if(scoreCounter) {
            scoreCounter.OnFinalValueReachedEvent -= OnFinalValueReached;
        }
    }

    public void OnFinalValueReached(ValueCounterGUI scoreGUI) {
        if(CharHelper.Available) {
            int score = CharHelper.GetAvatar().score.Score;
            if(score >= CharHelper.GetAvatar().score.Highscore) {
                hintTransition.StartTransition();
            }
        }
    }
}
