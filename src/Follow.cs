/*
 * Keeps this object at a fixed offset from the target, using the offset measured at Start.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    public Transform target;
    Vector3 offset;

    void Start()
    {
        offset = transform.position - target.position;
    }

    void Update()
    {
        transform.position = target.position + offset;
    }
}
