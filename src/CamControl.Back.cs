using System.Collections;
using UnityEngine;

public partial class CamControl
{
    private const float BACK_SWITCH_SECONDS = 0.5f;

    private bool _camEnabled = true;

    /// <summary>
    /// The car camera: setting it turns the camera component on or off.
    /// </summary>
    public bool camEnabled
    {
        get => this._camEnabled;
        set
        {
            this._camEnabled = value;
            if (this.cam != null)
            {
                this.cam.enabled = value;
            }
        }
    }

    private void Start()
    {
        this._console.OnCommand += this.OnConsoleCommand;
    }

    /// <summary>
    /// Drops the parallax drift and takes the base position again from the followed target (the car, or the
    /// scroll object when nothing is followed).
    /// </summary>
    public void Reset()
    {
        this.backDrive = Vector3.zero;
        this.oldPos = this.nowPos;
        if (this.cinemachine.m_Follow == null)
        {
            this.cinemachine.m_Follow = this.carTransform != null ? this.carTransform : this.transformObj;
        }
        if (this.cinemachine.m_Follow != null)
        {
            this.SetBaseCamPosition();
        }
    }

    /// <summary>
    /// Fades the new background in over the old one through their CanvasGroups, then hides the old canvas.
    /// </summary>
    private IEnumerator BackSwitchAlpha()
    {
        var newCanvas = this.transformBackground.GetComponent<Canvas>();
        var oldCanvas = this.transformBackgroundOld != null ? this.transformBackgroundOld.GetComponent<Canvas>() : null;
        var newGroup = this.transformBackground.GetComponent<CanvasGroup>();
        var oldGroup = this.transformBackgroundOld != null ? this.transformBackgroundOld.GetComponent<CanvasGroup>() : null;
        if (newCanvas != null)
        {
            newCanvas.enabled = true;
        }
        for (float t = 0f; t < 1f; t += Time.deltaTime / BACK_SWITCH_SECONDS)
        {
            if (newGroup != null) newGroup.alpha = t;
            if (oldGroup != null) oldGroup.alpha = 1f - t;
            yield return null;
        }
        if (newGroup != null) newGroup.alpha = 1f;
        if (oldGroup != null) oldGroup.alpha = 1f;
        if (oldCanvas != null && oldCanvas != newCanvas)
        {
            oldCanvas.enabled = false;
        }
        this.backSwitchAlpha = null;
    }
}
