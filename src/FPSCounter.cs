/*
 * Shows the average frame rate in its GUIText, refreshed every updateInterval seconds, and
 * disables itself in Start when no GUIText is attached.
 */
using System;
using UnityEngine;

[Serializable]
public class FPSCounter : MonoBehaviour
{
    public float updateInterval;
    private float accum;
    private int frames;
    private float timeleft;

    public FPSCounter()
    {
        updateInterval = 0.5f;
    }

    public virtual void Start()
    {
        if (!this.guiText)
        {
            MonoBehaviour.print("FramesPerSecond needs a GUIText component!");
            this.enabled = false;
        }
        else
        {
            this.timeleft = this.updateInterval;
        }
    }

    public virtual void LateUpdate()
    {
        this.timeleft = this.timeleft - UnityEngine.Time.deltaTime;
        // Adds this frame's rate scaled by timeScale; e.g. 30 frames at deltaTime 1/60 and
        // timeScale 1 sum to 1800, shown as 60.00 after the half-second interval.
        this.accum = this.accum + (UnityEngine.Time.timeScale / UnityEngine.Time.deltaTime);
        this.frames = this.frames + 1;
        if (this.timeleft <= 0.0)
        {
            this.guiText.text = (this.accum / this.frames).ToString("f2");
            this.timeleft = this.updateInterval;
            this.accum = 0f;
            this.frames = 0;
        }
    }

    public virtual void Main()
    {
    }

}
