/*
 * Plays its attack clip, fading in over 0.15 seconds from the start.
 */
using Animancer;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public AnimancerComponent animancerComponent;
    public ClipTransition attackClip;

    public void Attack()
    {
        animancerComponent.Play(attackClip, 0.15f, FadeMode.FromStart);
    }
}
