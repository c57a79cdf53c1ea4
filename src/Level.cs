/*
 * A loaded level instance: when LevelLoaded fires, it points the shared camera at its cameraFollow
 * transform.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public Transform cameraFollow;

    private void OnEnable()
    {
        EventsManager.LevelLoaded += OnLevel;
    }

    private void OnDisable()
    {
        EventsManager.LevelLoaded -= OnLevel;
    }

    void OnLevel()
    {
        Debug.Log(CameraSetup.instance.name);
        CameraSetup.instance.SetCameraTarget(cameraFollow);
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
