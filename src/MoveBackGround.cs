/*
 * Scrolls a background object left at moveX units per second, but only while the shared
 * RunGameManager.mode is Ready or Game.
 */
using UnityEngine;

public class MoveBackGround : MonoBehaviour
{
    public float moveX;

    // Update is called once per frame
    void Update()
    {
        if (RunGameManager.mode == RunGameManager.Mode.Game || RunGameManager.mode == RunGameManager.Mode.Ready)
        {
            gameObject.transform.localPosition += Vector3.left * moveX * Time.deltaTime;
        }

    }
}
