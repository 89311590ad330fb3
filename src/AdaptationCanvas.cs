/*
 * Puts the CanvasScaler into scale-with-screen-size mode, using the manager's default resolution
 * as the reference. It then switches the width/height match as the screen ratio changes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasScaler))]
public class AdaptationCanvas : AdaptationBase
{

    CanvasScaler canvasScaler;
    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    void Init()
    {
        canvasScaler = GetComponent<CanvasScaler>();

        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvasScaler.referenceResolution = new Vector2(AdaptationManager.Instance.defaultWidth,
                                                        AdaptationManager.Instance.defaultHeight);
        canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;

        // A value of 0 matches width, which is the start state until the first resize event.
        canvasScaler.matchWidthOrHeight = 0f;
    }

    protected override void OnScreenResize()
    {
        if (!AdaptationManager.Instance.wideMode)
        {
            // 1 matches height when the actual ratio exceeds the default, and 0 matches width
            // otherwise. In wide mode the current match value is left as it is.
            if (AdaptationManager.Instance.actualRatio > AdaptationManager.Instance.defaultRatio)
            {
                canvasScaler.matchWidthOrHeight = 1f;
                return;
            }
            else
            {
                canvasScaler.matchWidthOrHeight = 0f;
                return;
            }
        }
        
    }
}
