/*
 * Plays a character's animations through Animancer. A linear mixer blends locomotion by movement
 * speed, and clip transitions cover the jump phases and death. Awake registers and starts the
 * mixer. Other code then calls the public methods to cross-fade into jump clips or back to the
 * mixer. While the component is enabled, the death clip plays whenever EventsManager.LevelFail is
 * raised.
 */
using Animancer;
using DG.Tweening;
using UnityEngine;

public class AnimancerController : MonoBehaviour
{
    public AnimancerComponent animancerComponent;
    public LinearMixerTransition _mixer;
    
    public ClipTransition jumpStartClip;
    public ClipTransition jumpMidClip;
    public ClipTransition jumpFinalClip;
    
    public ClipTransition runningJumpStartTransition;
    public ClipTransition runningJumpComplete;
    public ClipTransition runningJumpMid;
    
    public ClipTransition DeathClip;

    public AnimationState animationState;

    AnimancerState _axeAnimation;
    public enum AnimationState
    {
        none,
        idle,
        Run
    }

    private void Awake()
    {
        // With no mixer assigned, the mixer is neither registered nor played, and BlendMovement
        // and OnEnd do nothing.
        if (_mixer)
        {
            // Set up the mixer, and add it to the Animancer layer collection.
            animancerComponent.States.GetOrCreate(_mixer);
            // Play the mixer through the Animancer layer collection.
            animancerComponent.Play(_mixer);
        }
    }

    #region Animations

    private void Start()
    {
    }

    private void OnEnable()
    {
        // Subscribing in OnEnable and removing in OnDisable stops the static event from calling
        // into a disabled or destroyed component.
        EventsManager.LevelFail += DeathAnimation;
    }

    private void OnDisable()
    {
        EventsManager.LevelFail -= DeathAnimation;
    }


    public void DeathAnimation()
    {
        // FadeMode.FromStart restarts the clip from its beginning even if it is already playing,
        // fading in over 0.3 s.
        animancerComponent.Play(DeathClip, 0.3f, FadeMode.FromStart);
    }


    private void OnEnd()
    {
        if (_mixer)
        {
            animancerComponent.Play(_mixer, 0.5f, FadeMode.FromStart);
        }
    }

    public void BlendMovement(Vector3 movement)
    {
        if (_mixer)
        {
            // Only the length of the movement vector reaches the mixer, so direction is lost:
            // (0,0,-1) and (0,0,1) both give 1, and (0,0,0.5) gives 0.5.
            _mixer.Transition.State.Parameter = movement.magnitude;
        }
    }

    public void RunningJumpEndAnimation()
    {
        animancerComponent.Play(_mixer);
    }

    private void OnjumpComplete()
    {
        OnEnd();
    }

    public void StartJumpEnd()
    {
        Debug.Log("StartJumpEndCalled");
        // Fades in over 0.45 s, slower than the 0.15 s fades used by the jump start clips.
        animancerComponent.Play(jumpMidClip, 0.45f, FadeMode.FromStart);
    }

    public void IdleJumpStartAnimation()
    {
        animancerComponent.Play(jumpStartClip, 0.15f, FadeMode.FromStart);
    }

    public void RunningJumpStartAnimation()
    {
        animancerComponent.Play(runningJumpStartTransition, 0.15f, FadeMode.FromStart);
    }

    public void FinalJumpAnimation()
    {
        animancerComponent.Play(jumpFinalClip, 0.15f, FadeMode.FromStart);
    }

    #region JumpEvents

    void ds()
    {
        animancerComponent.Play(runningJumpMid, 0.15f, FadeMode.FromStart);
    }

    void dt()
    {
        animancerComponent.Play(_mixer);
    }

    #endregion

    #endregion

    #region Axe Animations

    public void AxeAnimation()
    {
    }

    #endregion

    #region Axe Animation events

    void AxeMid()
    {
    }

    #endregion
}
