/*
 * Exposes a static instance so that level code can point the single Cinemachine virtual camera at
 * a new follow and look-at target.
 */
using Cinemachine;
using UnityEngine;

public class CameraSetup : MonoBehaviour
{
    public static CameraSetup instance;
    public CinemachineVirtualCamera VirtualCamera;
    
    void Awake()
    {
        instance = this;
    }

    public void SetCameraTarget(Transform tr)
    {
        VirtualCamera.m_Follow = tr;
        VirtualCamera.m_LookAt = tr;
    }
}
