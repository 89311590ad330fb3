/*
 * Sizes an orthographic camera so that a fixed world width fits the screen. Awake subscribes,
 * caches the Camera and runs the handler once, and every later resize event repeats it. Each
 * branch stores the result so that getCameraSize can read it.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class AdaptationCamera2D : AdaptationBase
{
    public float width = 10.0f;
    public float height = 10.0f;

    Camera camera;

    float cameraSize;

    protected override void Awake()
    {
        base.Awake();
        camera = GetComponent<Camera>();
        // Runs once here because no resize event may fire before the first frame.
        OnScreenResize();
    }

    public float getCameraSize
    {
        get { return cameraSize; }
    }

    protected override void OnScreenResize()
    {
        Debug.Log("OnScreenResize");
        if (!AdaptationManager.Instance.wideMode)
        {
            if (AdaptationManager.Instance.actualRatio < AdaptationManager.Instance.defaultRatio)
            {
                // For example, width 10 and actualRatio 0.5 give 10 / 0.5 / 2 = 10.
                camera.orthographicSize = width / AdaptationManager.Instance.actualRatio / 2f;
                cameraSize = camera.orthographicSize;
                return;
            }
            else
            {
                // actualRatio cancels out, so this equals width / defaultRatio / 2. With width 10
                // and defaultRatio 2 it is 2.5 for any screen.
                camera.orthographicSize = width
                                        * (AdaptationManager.Instance.actualRatio /
                                           AdaptationManager.Instance.defaultRatio)
                                        / AdaptationManager.Instance.actualRatio / 2f;
                cameraSize = camera.orthographicSize;
                return;
            }
        }

        // Wide mode computes its own height-to-width ratio from Screen instead of using the
        // manager's actualRatio.
        float actualRatio = Screen.height * 1.0f / Screen.width;

        if (actualRatio < AdaptationManager.Instance.defaultRatio)
        {
            camera.orthographicSize = width / 2f;
            cameraSize = camera.orthographicSize;
            return;
        }
        // For example, width 10, a ratio of 2.0 and a defaultRatio of 1.6 give 10 * 1.25 / 2 =
        // 6.25.
        camera.orthographicSize = width * (actualRatio /
                                           AdaptationManager.Instance.defaultRatio) / 2f;
        cameraSize = camera.orthographicSize;
    }
}
