/*
 * Covers the scene as first built, before the start click: the saved level, the camera target, the
 * single GameManager, the start panel, escape and the input axes, and the rope body's movement.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void TheSavedLevelLoadsTheCameraFollowsItAndGameManagerStaysSingle()
    {
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
        // With the saved index at 0, the current level must still be a separate object from
        // Levels[0].
        Assert.NotSame(LevelManager.instance.Levels[0], LevelManager.instance.currentLevel);
        Assert.Same(LevelManager.instance.currentLevel.cameraFollow, CameraSetup.instance.VirtualCamera.m_Follow);

        var first = GameManager.instance;
        // A second GameManager added at runtime must be destroyed within one frame while the first
        // stays the instance.
        var second = new GameObject("GameManager2");
        second.AddComponent<GameManager>();
        Engine.RunFrame(GameScene.FrameTime);
        Assert.Same(first, GameManager.instance);
        Assert.False(second);
    }

    [Fact]
    public void ThePlayerStaysPutUntilStartHidesTheStartPanel()
    {
        // Before start, ten holds right leave Z at exactly 0.
        Do("hold RightArrow 10");
        Assert.Equal(0, Z);
        Do("click start", "hold RightArrow 20");
        Assert.False(Refs.StartPanelCanvasGroup.gameObject.activeSelf);
        Assert.Equal(0, Refs.StartPanelCanvasGroup.alpha);
        Assert.True(Z > 0);
    }

    [Fact]
    public void EscapeRaisesOnEscapeAndInputKeepsTheAxes()
    {
        int escapes = 0;
        Action count = () => escapes++;
        Actions.OnEscape += count;
        Do("hold Escape+LeftArrow+W 3");
        Actions.OnEscape -= count;
        Assert.Equal(1, escapes);
        // The axes combine per key: LeftArrow gives x -1 and W gives z 1.
        Assert.Equal(new Vector3(-1, 0, 1), InputController.moveDirection);
    }

    [Fact]
    public void KeysPushTheRopeBodyAtAccelerationInTheNormalizedDirection()
    {
        var body = GameObject.Find("RopeBody").GetComponent<Rigidbody>();
        Do("hold W+D 3");
        // W+D pushes with magnitude 5 along the normalized diagonal, so each axis gets 5/sqrt(2),
        // about 3.536; adding A then cancels D, leaving x unchanged.
        Assert.Equal(5 / Mathf.Sqrt(2), body.velocity.x, 3);
        Assert.Equal(body.velocity.x, body.velocity.y);
        Do("hold A+D 3");
        Assert.Equal(5 / Mathf.Sqrt(2), body.velocity.x, 3);
    }
}
