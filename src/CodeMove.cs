using System.Collections;
using UnityEngine;

/// <summary>
/// Slides a tile to its grid cell, and passes a tap on the tile to its grid.
/// </summary>
public class CodeMove : MonoBehaviour
{
    private CodePrefab codePrefab;

    private Coroutine moveCoroutine;

    public CodePrefab CodePrefabCompent
    {
        get
        {
            return codePrefab;
        }
    }

    public void initMoveCompent(CodePrefab code)
    {
        codePrefab = code;
    }

    //在time时间内移动到(x, y)格子
    public void MoveToPos(int x, int y, float time)
    {
        // A new move replaces the one still running, so the tile ends on the last target.
        if (moveCoroutine != null) StopCoroutine(moveCoroutine);
        moveCoroutine = StartCoroutine(move(codePrefab.getGrid.NumToVector(x, y), time));
    }

    IEnumerator move(Vector3 target, float time)
    {
        Vector3 start = transform.position;
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            transform.position = Vector3.Lerp(start, target, t / time);
            yield return null;
        }
        transform.position = target;
    }

    //点击方块
    void OnMouseDown()
    {
        codePrefab.getGrid.DownCode(codePrefab);
    }
}
