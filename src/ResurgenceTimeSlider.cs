/*
 * Counts the revival offer down from resurgencePeriod whenever it is enabled and not paused, and
 * closes the offer through GameController when the count reaches zero.
 */
using UnityEngine;

/// <summary>
/// The revival offer's count-down. At zero the offer closes as ExitResurgenceInterface does.
/// </summary>
public class ResurgenceTimeSlider : MonoBehaviour
{
    public float resurgencePeriod = 5;
    public float resurgenceTimer;                                   //剩余时间
    private bool resurgenceTimerPause;

    private void OnEnable()
    {
        // Set again on every enable, so each opening of the revival panel, its parent, starts a
        // fresh five seconds.
        resurgenceTimer = resurgencePeriod;
        resurgenceTimerPause = false;
    }

    private void Update()
    {
        // Once the timer is at or below zero this stays false, so ExitResurgenceInterface is
        // called only once per opening; at 0.02 s a frame that takes 250 frames.
        if (!resurgenceTimerPause && resurgenceTimer > 0)
        {
            resurgenceTimer -= Time.deltaTime;
            if (resurgenceTimer <= 0)
            {
                GameController.Instance.ExitResurgenceInterface();
            }
        }
    }

    public void ResurgenceTimeSliderPause()
    {
        resurgenceTimerPause = true;
    }

    public void ResurgenceTimeSliderRecover()
    {
        resurgenceTimerPause = false;
    }
}
