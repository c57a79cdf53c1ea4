/*
 * Pushes a Rigidbody in the XY plane with W, A, S and D, applying a fixed acceleration in each
 * physics step.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class WrapRopePlayerController : MonoBehaviour
{
    public float acceleration = 50f;
    private Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        Vector3 forceDir = Vector3.zero;
        if(Input.GetKey(KeyCode.W)) 
        {
            forceDir += Vector3.up * acceleration;
        }
        if(Input.GetKey(KeyCode.A))
        {
            forceDir += Vector3.left * acceleration;
        }
        if(Input.GetKey(KeyCode.S)) 
        {
            forceDir += Vector3.down * acceleration;
        }
        if(Input.GetKey(KeyCode.D)) 
        {
            forceDir += Vector3.right * acceleration;
        }
        
        // Normalizing removes the per-key scale, so any key combination gives a size of
        // acceleration. W with D at 50 gives about 35.4 on each axis, and opposite keys cancel to
        // no force.
        rb.AddForce(forceDir.normalized * acceleration, ForceMode.Acceleration);
    }
}
