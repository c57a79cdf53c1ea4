/*
 * Gives each scene test class a fresh scene, captured console output and short accessors for the
 * player, the UI and the player's position. Parallel runs are turned off because all tests share
 * one engine, static singletons and the redirected console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scene anew and plays it through the example's typed commands.
public abstract class SceneTest
{
    protected readonly StringWriter output = new();

    protected SceneTest()
    {
        // The old scene is unloaded and the console redirected before building, so output from the
        // build is captured; one frame then runs before the test body.
        Engine.UnloadScene();
        Console.SetOut(output);
        GameScene.Build();
        Engine.RunFrame(GameScene.FrameTime);
    }

    protected static void Do(params string[] commands) => Array.ForEach(commands, GameScene.Do);
    protected static PlayerController Player => PlayerController.instance;
    protected static UIManager.References Refs => UIManager.Instance.refs;
    protected static string Playing(Animancer.AnimancerComponent a) => a.CurrentState.Transition.name;
    protected static float Z => Player.transform.position.z;
    protected static float Y => Player.transform.position.y;
}
