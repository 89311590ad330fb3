using UnityEngine;

/// <summary>
/// On the object tagged "sound". IsGameReturn marks a return from a page of the phone app, so the
/// game goes on without showing the stop page.
/// </summary>
public class musicManger : MonoBehaviour
{
    private bool isGameReturn = false;
    public bool IsGameReturn { get => isGameReturn; set => isGameReturn = value; }
}
