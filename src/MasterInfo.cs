/*
 * Shakes the object sideways for about 0.2 seconds after ShakeStart, then snaps it back to the
 * position recorded at Start.
 */
using UnityEngine;

public class MasterInfo : MonoBehaviour
{

    private bool shake_is_active;
    private float shakeTime;
    private float angel;
    private Vector3 cardDefoltPos;
    // Use this for initialization
    void Start()
    {
        cardDefoltPos = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (shake_is_active)
        {
            Shake_Card();
        }
    }

    public void ShakeStart()
    {
        shake_is_active = true;
    }

    void Shake_Card()
    {
        if (shake_is_active)
        {
            shakeTime += Time.deltaTime;
            // The angle advances 1 radian per frame, so the shake speed follows the frame rate.
            // Each offset adds to the current position, and the amplitude falls from 0.025 by a
            // tenth of elapsed time, to about 0.005 at the 0.2 second stop.
            angel = angel + 1;
            float s = Mathf.Cos(angel);
            float range = 0.025f - shakeTime / 10;
            if (range < 0)
            {
                range = 0.001f;
            }
            gameObject.transform.position = new Vector3(gameObject.transform.position.x + (s * range)*-1, gameObject.transform.position.y, gameObject.transform.position.z);
            if (shakeTime > 0.2f)
            {
                shake_is_active = false;
                angel = -1;
                // Restoring cardDefoltPos undoes the drift the offsets built up; an object moved
                // after Start returns to where it was at Start.
                gameObject.transform.position = cardDefoltPos;
                shakeTime = 0;
            }

        }
    }

}
