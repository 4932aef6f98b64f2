/*
 * Shake jitters this transform around the position it had when started. Each frame it picks random
 * x and y offsets within the set magnitudes, for shakeDuration seconds of scaled game time, and
 * then restores the start position. It is a coroutine, so it runs only when passed to
 * StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
    [SerializeField]
    private float shakeDuration;
    [SerializeField]
    private float shakeXMagnitude;
    [SerializeField]
    private float shakeYMagnitude;

    public IEnumerator Shake()
    {
        Vector3 originalPos = transform.position;
        float counter = 0;
        while(counter < shakeDuration)
        {
            // E.g. with original x 3 and magnitude 0.2, x lands between 2.8 and 3.2.
            float xOffset = Random.Range(-1.0f, 1.0f) * shakeXMagnitude + originalPos.x;
            float yOffset = Random.Range(-1.0f, 1.0f) * shakeYMagnitude + originalPos.y;

            transform.position = new Vector3(xOffset, yOffset, originalPos.z);

            counter += Time.deltaTime;

            yield return null;
        }
        transform.position = originalPos;

        if (counter > shakeDuration)
        {
            counter = 0;
        }
    }
}
