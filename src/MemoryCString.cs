using UnityEngine;

public class MemoryCString
{
    /// <summary>
    /// Shows an Android toast; a null context means the current activity.
    /// </summary>
    public static void showAsToast(string text, AndroidJavaObject context)
    {
        if (context == null)
        {
            context = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }
        AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
        toast.CallStatic<AndroidJavaObject>("makeText", context, text, 0).Call("show");
    }
}
