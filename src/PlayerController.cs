/*
 * Moves the character with a CharacterController along world Z, applies gravity and jumps, and
 * keeps AnimancerController in step. Update does nothing while stopLoop is true. LevelStarted
 * clears it; LevelFail sets it, zeroes the blend and makes the Rigidbody non-kinematic. A jump
 * while moving adds upward speed at once. A standing jump plays its start animation and adds the
 * speed after 0.5 s. A landing is handled once a jump has been seen off the ground and the ground
 * check hits again.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;
    public CharacterController controller;
    public AnimancerController animancerController;
    public float playerSpeed = 2f;
    public float jumpHeight = 1f;
    public float gravityValue = -9.81f;
    Vector3 playerVelocity;
    bool groundedPlayer;
    public bool stopLoop = true;
    bool inAir;
    bool jumpQueued;
    public enum PlayerState
    {
        idle,
        Jump,
        Run
    }
    
    public enum JumpType
    {
        idleJump,
        RunJump
    }

    public PlayerState playerState;
    public JumpType jumpType;
    public Transform groundTransform;
    public LayerMask groundLayer;
    public bool isGrounded = true;

    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(groundTransform.position,0.3f);
    }

    private void OnEnable()
    {
        EventsManager.LevelStarted += OnLevelStarted;
        EventsManager.LevelFail += OnLevelFailed;
    }

    private void OnDisable()
    {
        EventsManager.LevelStarted -= OnLevelStarted;
        EventsManager.LevelFail -= OnLevelFailed;
    }

    void OnLevelStarted()
    {
        playerState = PlayerState.idle;
        stopLoop = false;
    }

    void OnLevelFailed()
    {
        animancerController.BlendMovement(Vector3.zero);
        stopLoop = true;
        GetComponent<Rigidbody>().isKinematic = false;
    }

    private void Awake()
    {
        instance = this;
    }


    private void Update()
    {
        if (stopLoop) return;
        // A 0.1-unit sphere against groundLayer decides jumps and landings; controller.isGrounded
        // only resets the falling speed.
        isGrounded = Physics.CheckSphere(groundTransform.position, 0.1f, groundLayer);
        groundedPlayer = controller.isGrounded;
        if (groundedPlayer && playerVelocity.y < 0){playerVelocity.y = 0f;} //set falling speed to 0 if grounded

        // Horizontal input drives Z only: an axis value of -1 at playerSpeed 2 moves the player 2
        // units per second toward -Z, and the player turns to face that way.
        Vector3 move = new Vector3(0,0, Input.GetAxis("Horizontal"));
        #region moveWithCharacterController
        //move player horizontally
        controller.Move(move * Time.deltaTime * playerSpeed);
        #endregion
        //rotate player
        if (move != Vector3.zero)
            gameObject.transform.forward = move;

        //jump when grounded
        if (Input.GetButtonDown("Jump") && isGrounded && !jumpQueued){Jump(move);}
        // inAir is set only after the ground check fails during a jump, so Landing is not
        // triggered in the frames just after takeoff while the sphere still touches ground.
        if (playerState == PlayerState.Jump && !isGrounded)
        {
            inAir = true;
        }

        if (playerState == PlayerState.Jump && isGrounded && inAir)
        {
            Landing();
        }
        
        // The mixer receives the input's magnitude, so standing gives 0 and full input in either
        // direction gives 1.
        animancerController.BlendMovement(move);
        //update player velocity to apply gravity
        playerVelocity.y += gravityValue * Time.deltaTime;

        //apply jump and air
        controller.Move(playerVelocity * Time.deltaTime);
    }

    void Landing()
    {
        if (jumpType == JumpType.idleJump)
        {
            animancerController.FinalJumpAnimation();
        }
        else if (jumpType == JumpType.RunJump)
        {
            animancerController.RunningJumpEndAnimation();
        }
        
        playerState = PlayerState.idle;
        inAir = false;
    }

    public void CanJump()
    {
    }

    public void Jump(Vector3 i_move)
    {
        SoundManager.instance.Play("jump");
        // Nonzero Z input counts as a running jump. With jumpHeight 1 and gravity -9.81, the added
        // speed is sqrt(19.62) ≈ 4.43.
        if (i_move.z != 0)
        {
            animancerController.RunningJumpStartAnimation();
            playerState = PlayerState.Jump;
            // Upward speed sqrt(-2 * gravityValue * jumpHeight) lifts the player by jumpHeight.
            // Gravity then reduces it each frame.
            playerVelocity.y += Mathf.Sqrt(jumpHeight * -2f * gravityValue);
            jumpType = JumpType.RunJump;
        }
        else
        {
            animancerController.IdleJumpStartAnimation();

            jumpQueued = true;
            // For a standing jump, the lift and the Jump state arrive 0.5 s later. Until then,
            // jumpQueued blocks further jump presses.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                jumpQueued = false;
                playerVelocity.y += Mathf.Sqrt(jumpHeight * -2f * gravityValue);
                playerState = PlayerState.Jump;
                jumpType = JumpType.idleJump;
            });
        }
    }

    public void Die()
    {
    }

    public void Step()
    {
        SoundManager.instance.PlayRandomFootStepSound();
    }
}
