/*
 * Swaps two renderers to make a face blink, using one countdown timer for both states. While the
 * eyes are open, the timer runs down from a random span between the min and max settings. When it
 * reaches zero, the closed renderer is shown for ClosedEyesTimer seconds, and then the cycle
 * starts again.
 */
using UnityEngine;

public class EyesBlinking : MonoBehaviour
{
    public Renderer OpenEyes;
    public Renderer ClosedEyes;
    public float OpenEyesMinTimer = 0.5f;
    public float OpenEyesMaxTimer = 2f;
    public float ClosedEyesTimer = 0.1f;

    private float timeToBlink;
    private bool  openedState = true;

    private void Awake()
    {
        // The first open span is random too, so several faces started in the same frame do not
        // blink together.
        this.timeToBlink = Random.Range(OpenEyesMinTimer, OpenEyesMaxTimer);
        OpenEyes.enabled = true;
        ClosedEyes.enabled = false;
    }

    private void Update()
    {
        if (openedState)
        {
            timeToBlink -= Time.deltaTime;
            if (timeToBlink <= 0)
            {
                openedState = false;
                OpenEyes.enabled = false;
                ClosedEyes.enabled = true;
                // The closed span is fixed, while every open span is drawn again when the eyes
                // reopen.
                timeToBlink = ClosedEyesTimer;
            }
        }
        else
        {
            timeToBlink -= Time.deltaTime;
            if (timeToBlink <= 0)
            {
                openedState = true;
                OpenEyes.enabled = true;
                ClosedEyes.enabled = false;
                timeToBlink = Random.Range(OpenEyesMinTimer, OpenEyesMaxTimer);
            }
        }
    }
}
