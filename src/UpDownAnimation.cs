/*
 * Bobs the object between its start position and height units above it.
 */
using UnityEngine;

public class UpDownAnimation : MonoBehaviour
{
    public float height;
    public float speed;
    Vector3 startPos;

    void Start()
    {
        startPos = transform.position;
    }

    void Update()
    {
        // 0.5 + 0.5·sin keeps yval between 0 and 1, so the object never drops below startPos; one
        // cycle lasts 2π/speed seconds.
        float yval = 0.5f + Mathf.Sin(Time.time * speed) * 0.5f;
        transform.position = startPos + Vector3.up * yval * height;
    }
}
