/*
 * Loops this object with DOTween. It sinks by yUpAdd and rises back to its start height, waiting
 * delay between moves. It also slides along local X by xAdd and back forever, and can optionally
 * turn about Y. Up and Down start each other through delayed calls, so only one vertical tween
 * runs at a time. On LevelFail it spawns simpleBranch at its start position under the current
 * level and deactivates itself, and OnDisable then kills every tween.
 */
using DG.Tweening;
using FIMSpace.FTail;
using UnityEngine;

public class Root : MonoBehaviour
{
    public float yUpAdd;
    public float xAdd;
    public float yMovementTime;
    public float xMovementTime;
    public float rotationTime;
    public float delay;

    Vector3 initPos;

    Tweener upTween;
    Tweener downTween;
    Tweener rotationTween;
    Tweener forwardTween;
    Tween delayedCall;

    public TailAnimator2 tailAnimator;
    public GameObject simpleBranch;
    public bool Rotate;

    void OnEnable()
    {
        EventsManager.LevelFail += OnGameOver;
    }

    void OnDisable()
    {
        killAllTween();
        EventsManager.LevelFail -= OnGameOver;
    }

    void OnGameOver()
    {
       // initPos is a local position, so the parent's TransformPoint turns it into the world
       // position that Instantiate expects.
       GameObject simplePart =  Instantiate(simpleBranch, transform.parent.TransformPoint(initPos),transform.rotation);
       simplePart.transform.parent = LevelManager.instance.currentLevel.transform;
       gameObject.SetActive(false);
    }
    void Awake()
    {
        initPos = transform.localPosition;
        Down();
        forwardTween = transform.DOLocalMoveX(xAdd + initPos.x, xMovementTime).SetLoops(-1, LoopType.Yoyo);
        if (Rotate)
        {
            // The tween's target is Euler (0,1,0), and incremental loops add that again each loop,
            // giving one degree per rotationTime.
            rotationTween = transform.DOLocalRotate(Vector3.up, rotationTime).SetLoops(-1, LoopType.Incremental);
        }
    }

    void Up()
    {
        upTween = transform.DOLocalMoveY(initPos.y, yMovementTime).OnComplete(() =>
        {
            delayedCall = DOVirtual.DelayedCall(delay, Down);
        });
    }

    void Down()
    {
        downTween = transform.DOLocalMoveY(initPos.y - yUpAdd, yMovementTime).OnComplete(() =>
        {
            delayedCall = DOVirtual.DelayedCall(delay, Up);
        });
    }

    void killAllTween()
    {
        rotationTween.Kill();
        upTween.Kill();
        forwardTween.Kill();
        downTween.Kill();
        delayedCall.Kill();
    }
}
