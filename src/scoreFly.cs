using System.Collections;
using UnityEngine;

/// <summary>
/// Moves a cleared tile's flying score upwards; it goes together with the tile it is parented to.
/// </summary>
public class scoreFly : MonoBehaviour
{
    public float speed = 2f;

    public void startMove()
    {
        StartCoroutine(move());
    }

    IEnumerator move()
    {
        while (true)
        {
            transform.position = transform.position + new Vector3(0, speed * Time.deltaTime, 0);
            yield return null;
        }
    }
}
