/*
 * Keeps one manager object, created on first access to Instance and surviving scene loads, that
 * holds the design size and reports screen ratios. Update compares the screen size with the last
 * one seen each frame and calls onScreenResize on any change.
 */
using System;
using UnityEngine;

/// <summary>
/// Screen ratio for the adaptation scripts; raises onScreenResize when the screen size changes.
/// Created on first use and kept across scenes.
/// </summary>
public class AdaptationManager : MonoBehaviour
{
    private static AdaptationManager instance;

    public static AdaptationManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("AdaptationManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AdaptationManager>();
            }
            return instance;
        }
    }

    public Action onScreenResize;

    public bool wideMode = false;

    //设计分辨率
    public float defaultWidth = 720;
    public float defaultHeight = 1280;

    private int lastWidth;
    private int lastHeight;

    public float defaultRatio
    {
        get
        {
            // With the default design size this is 720 / 1280 = 0.5625.
            return defaultWidth / defaultHeight;
        }
    }

    //实际屏幕宽高比
    public float actualRatio
    {
        get
        {
            // Multiplying by 1.0f avoids integer division, so 1080 by 2340 gives about 0.4615
            // instead of 0.
            return Screen.width * 1.0f / Screen.height;
        }
    }

    void Awake()
    {
        // Recording the starting size here keeps the first Update from reporting a resize.
        lastWidth = Screen.width;
        lastHeight = Screen.height;
    }

    void Update()
    {
        if (lastWidth != Screen.width || lastHeight != Screen.height)
        {
            lastWidth = Screen.width;
            lastHeight = Screen.height;
            if (onScreenResize != null)
            {
                onScreenResize();
            }
        }
    }
}
