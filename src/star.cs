/*
 * Moves a 2D body at a fixed velocity. Once per second it checks the body's distance from the main
 * camera and destroys the object once that distance exceeds the camera's orthographic size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class star : MonoBehaviour
{
    
    Rigidbody2D rigidbody;

    public float x = -5;
    public float y = -1;
    float size = -1;

    Camera cam;
    void Awake()
    {
        
        rigidbody = GetComponent<Rigidbody2D>();
        // x and y are read only here, so later changes leave the velocity unchanged.
        rigidbody.velocity = new Vector2(x, y);
        cam = Camera.main;
        // size is the full view height, and IsBehind compares the distance against half of it.
        size = 2f * cam.orthographicSize;
    }

    private void OnEnable()
    {
        // Stopping first keeps a re-enabled object from running two check loops.
        StopAllCoroutines();
        StartCoroutine(CoUpdate());
    }

    IEnumerator CoUpdate()
    {
        while (true)
        {
            if (IsBehind())
                break;
            yield return new WaitForSeconds(1f);
        }
        StopCoUpdate();
    }

    void StopCoUpdate()
    {
        Destroy(gameObject);
        StopAllCoroutines();
    }

    bool IsBehind()
    {
        
        if (Vector2.Distance(transform.position, cam.transform.position) > size/2f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
