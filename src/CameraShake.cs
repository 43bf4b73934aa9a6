/*
 * Shakes the object's local position with random per-frame offsets for a set time, then puts it
 * back at the local origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator Shake(float duration, float magnitude)
    {
        Vector3 startPos = Vector3.zero;
        float elapsedTime = 0.0f;

        while (elapsedTime < duration)
        {
            // Each axis lands within half the magnitude either way, so magnitude 2 gives offsets
            // between -1 and 1.
            float x = Random.Range(-0.5f, 0.5f) * magnitude;
            float y = Random.Range(-0.5f, 0.5f) * magnitude;
            transform.localPosition = new Vector3(x, y, startPos.z);

            elapsedTime += Time.deltaTime;

            yield return 0;
        }

        // Ends at local zero, whatever the position was before the shake began.
        transform.localPosition = startPos;
    }

    public void HitShake(float duration = 0.5f, float magnitude = 0.5f)
    {
        StartCoroutine(Shake(duration,magnitude));
    }

    public void SendHit()
    {
        // A very short, strong jolt.
        StartCoroutine(Shake(0.05f, 2f));
    }

}
