/*
 * Builds the scene and reads commands from standard input until it ends, or with the argument toon
 * runs only the material example.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "toon")
        {
            ToonExample.Run();
            return;
        }
        GameScene.Build();
        Actions.OnEscape += () => Console.WriteLine("escape pressed");
        // The first frame runs LevelManager.Start, which loads the saved level.
        UnityEngine.Engine.RunFrame(GameScene.FrameTime);
        Console.WriteLine(GameScene.Status());
        string line;
        while ((line = Console.ReadLine()) != null) GameScene.Do(line);
    }
}
