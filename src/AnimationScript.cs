/*
 * Holds a particle system and hides its own object on TurnOff.
 */
using UnityEngine;

public class AnimationScript : MonoBehaviour
{
    public ParticleSystem ps;

    public void TurnOff()
    {
        gameObject.SetActive(false);
    }
}
