// The host's part: builds the game's scene as Unity would load it, and plays it from typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using Animancer;
using Cinemachine;
using DG.Tweening;
using FIMSpace.FTail;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Layer number of every surface the player can stand on; PlayerController gets the mask 1
    /// &lt;&lt; 8 = 256, and CheckSphere keeps a collider only when that mask holds the bit for its
    /// layer.
    /// </summary>
    const int GroundLayer = 8;

    static GameObject Make(string name, Transform parent, float y = 0, float z = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        // Set after the parent, so y and z are offsets from the parent; x always starts at 0,
        // which is why RopeBody is moved to x 5 afterwards.
        g.transform.localPosition = new Vector3(0, y, z);
        return g;
    }

    static void Box(GameObject g, Vector3 size, bool trigger)
    {
        // The collider is a box of this full size centred on the object: solid boxes hold up a
        // CharacterController, and trigger boxes only raise OnTriggerEnter and OnTriggerExit.
        var c = g.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = trigger;
    }

    static CanvasGroup Panel(string name, Transform parent, bool shown, float alpha)
    {
        var g = Make(name, parent);
        g.SetActive(shown);
        var group = g.AddComponent<CanvasGroup>();
        group.alpha = alpha;
        return group;
    }

    static void Bob(GameObject g, float height, float speed)
    {
        var bob = g.AddComponent<UpDownAnimation>();
        bob.height = height;
        bob.speed = speed;
    }

    static ClipTransition Clip(string name) => new ClipTransition { name = name };

    // Every object and field is set under an inactive root, then the root wakes them all.
    public static void Build()
    {
        var scene = new GameObject("Scene");
        scene.SetActive(false);
        var prefabs = Make("Prefabs", scene.transform);
        // Prefabs stays inactive after the root wakes, so Level and StillBranch act as templates
        // whose behaviours never get Awake or OnEnable where they are built.
        prefabs.SetActive(false);
        var stillBranch = Make("StillBranch", prefabs.transform);

        var level = Make("Level", prefabs.transform).AddComponent<Level>();
        var ground = Make("Ground", level.transform, -0.5f);
        ground.layer = GroundLayer;
        Box(ground, new Vector3(2, 1, 40), false);

        // Centred at -0.5 and 1 tall, the ground's top is at y 0 of Level, and a controller 2 tall
        // at y 1 spans 0 to 2, so the player starts resting on it.
        var player = Make("Player", level.transform, 1);
        var controller = player.AddComponent<CharacterController>();
        controller.size = new Vector3(1, 2, 1);
        // Kinematic, so Physics.Step never moves the player by velocity; only the controller's
        // Move does.
        player.AddComponent<Rigidbody>().isKinematic = true;
        var animancer = player.AddComponent<AnimancerController>();
        animancer.animancerComponent = player.AddComponent<AnimancerComponent>();
        animancer._mixer = new LinearMixerTransition { name = "locomotion" };
        animancer.jumpStartClip = Clip("jumpStart");
        animancer.jumpMidClip = Clip("jumpMid");
        animancer.jumpFinalClip = Clip("jumpFinal");
        animancer.runningJumpStartTransition = Clip("runningJumpStart");
        animancer.runningJumpComplete = Clip("runningJumpComplete");
        animancer.runningJumpMid = Clip("runningJumpMid");
        animancer.DeathClip = Clip("death");
        var pc = player.AddComponent<PlayerController>();
        pc.controller = controller;
        pc.animancerController = animancer;
        pc.playerSpeed = 3;
        // Feet sit at the bottom face of the controller's box, level with the ground's top.
        pc.groundTransform = Make("Feet", player.transform, -1).transform;
        pc.groundLayer = 1 << GroundLayer;
        player.AddComponent<PlayerTrigger>();
        // These fields point inside Level, so a copy made with Instantiate has them remapped to
        // the copied player rather than to this template; the Follower's target is remapped in the
        // same way.
        level.cameraFollow = player.transform;

        var star = Make("Star", level.transform, 1, 2.5f);
        Box(star, new Vector3(0.5f, 0.5f, 0.5f), true);
        // The particles sit on a sibling at the star's spot rather than on a child, so TurnOff
        // deactivating the star leaves them active.
        star.AddComponent<AnimationScript>().ps = Make("StarParticles", level.transform, 1, 2.5f).AddComponent<ParticleSystem>();

        var platform = Make("Platform", level.transform, 0, 7, "movingPlatform");
        platform.AddComponent<MovingPlatform>();
        // The trigger spans y -1.5 to 1.5 around the platform and reaches a player standing on it;
        // the solid top below spans -0.5 to 0, level with the ground.
        Box(platform, new Vector3(1, 3, 2), true);
        Bob(platform, 1, 1);
        var top = Make("PlatformTop", platform.transform, -0.25f);
        top.layer = GroundLayer;
        Box(top, new Vector3(1, 0.5f, 2), false);

        var heart = Make("Heart", level.transform, 1, 11, "heart");
        Box(heart, new Vector3(0.5f, 0.5f, 0.5f), true);
        Bob(heart, 0.5f, 2);

        var vine = Make("Vine", Make("Canopy", level.transform, 3.5f, -3).transform, 0, 0, "branch");
        Box(vine, new Vector3(0.6f, 2, 0.6f), true);
        var root = vine.AddComponent<Root>();
        root.yUpAdd = 1.5f;
        root.xAdd = 0.4f;
        root.yMovementTime = 1;
        root.xMovementTime = 1.5f;
        root.rotationTime = 0.1f;
        root.delay = 1;
        root.Rotate = true;
        root.tailAnimator = vine.AddComponent<TailAnimator2>();
        // Root gets the inactive template under Prefabs, not a live object.
        root.simpleBranch = stillBranch;

        var enemy = Make("Enemy", level.transform, 1, -6);
        Box(enemy, new Vector3(1, 2, 1), true);
        var attacker = enemy.AddComponent<Enemy>();
        attacker.animancerComponent = enemy.AddComponent<AnimancerComponent>();
        attacker.attackClip = Clip("attack");

        Make("Follower", level.transform, 3, -5).AddComponent<Follow>().target = player.transform;
        var rope = Make("RopeBody", level.transform, 1);
        rope.transform.localPosition = new Vector3(5, 1, 0);
        rope.AddComponent<Rigidbody>();
        rope.AddComponent<WrapRopePlayerController>().acceleration = 50;

        Make("GameManager", scene.transform).AddComponent<GameManager>();
        Make("LevelManager", scene.transform).AddComponent<LevelManager>().Levels = new List<Level> { level };
        var camera = Make("Camera", scene.transform);
        camera.AddComponent<CameraSetup>().VirtualCamera = camera.AddComponent<CinemachineVirtualCamera>();

        var ui = Make("UI", scene.transform).AddComponent<UIManager>();
        var refs = ui.refs = new UIManager.References
        {
            StartPanelCanvasGroup = Panel("StartPanel", ui.transform, true, 1),
            inGameCanvasGroup = Panel("InGamePanel", ui.transform, true, 1),
            levelFailCanvasGroup = Panel("FailPanel", ui.transform, false, 0),
            LevelOCmpletePanel = Panel("CompletePanel", ui.transform, false, 0),
            flash = Panel("Flash", ui.transform, true, 0),
        };
        // Each button is a child of its panel, so hiding the panel hides the button for Do's click
        // check.
        refs.gameStartBtn = Make("StartButton", refs.StartPanelCanvasGroup.transform).AddComponent<Button>();
        refs.gameRetryButton = Make("RetryButton", refs.levelFailCanvasGroup.transform).AddComponent<Button>();
        refs.text = Make("StarCount", refs.inGameCanvasGroup.transform).AddComponent<TextMeshProUGUI>();
        refs.text.text = "0";
        ui.props = new UIManager.UiProps { showTime = 0.5f, showEase = Ease.Linear };
        ui.flashTime = 0.2f;

        var sounds = Make("SoundManager", scene.transform);
        var sm = sounds.AddComponent<SoundManager>();
        // Each name becomes a sound at full volume and normal pitch whose clip has the same name,
        // which the AudioSource prints when it plays.
        sm.sounds = new[] { "jump", "star", "gameover", "alert", "upgrade" }
            .Select(n => new SoundManager.Sounds { name = n, volume = 1, pitch = 1, clip = new AudioClip { name = n } }).ToArray();
        sm.musicSource = sounds.AddComponent<AudioSource>();
        sm.source = sounds.AddComponent<AudioSource>();
        sm.footSource = sounds.AddComponent<AudioSource>();
        sm.footStepsSound = new[] { "step1", "step2", "step3" }.Select(n => new AudioClip { name = n }).ToArray();
        Make("Input", scene.transform).AddComponent<InputController>();

        // Waking the root runs Awake then OnEnable for each behaviour outside Prefabs, in
        // hierarchy order; Start waits for the first RunFrame.
        scene.SetActive(true);
    }

    /// <summary>
    /// One frame lasts 1/30 s, so hold D 30 advances Time.time by one second.
    /// </summary>
    public const float FrameTime = 1 / 30f;

    // Runs one typed command and prints the status after it.
    public static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 2 && w[0] == "click" && (w[1] == "start" || w[1] == "retry"))
        {
            var refs = UIManager.Instance.refs;
            var button = w[1] == "start" ? refs.gameStartBtn : refs.gameRetryButton;
            // Checks activeInHierarchy, so a button whose panel is inactive counts as not shown; a
            // panel's alpha is not checked.
            if (!button.gameObject.activeInHierarchy)
            {
                Console.WriteLine($"the {w[1]} button is not shown");
                return;
            }
            button.onClick.Invoke();
        }
        else if (w.Length == 3 && w[0] == "hold" && int.TryParse(w[2], out int frames)
            && (w[1] == "none" || w[1].Split('+').All(k => Enum.IsDefined(typeof(KeyCode), k))))
        {
            // Key names are matched by Enum.IsDefined, which is case sensitive, so hold space 5 is
            // an unknown command, while W+Space holds both keys.
            Input.held = new HashSet<KeyCode>(w[1] == "none" ? new KeyCode[0] : w[1].Split('+').Select(Enum.Parse<KeyCode>));
            // The set stays held for every frame, so GetKeyDown is true only on the first, and not
            // at all when the previous hold already had the key: hold Space 5 twice reports one
            // press. A count of 0 or less runs no frame but still prints the status.
            for (int i = 0; i < frames; i++) Engine.RunFrame(FrameTime);
        }
        else if (w.Length == 2 && w[0] == "event")
        {
            // The name is sent as a message to the player's object, the way clip events reach it;
            // a name that no behaviour has does nothing.
            PlayerController.instance.gameObject.SendMessage(w[1]);
        }
        else
        {
            Console.WriteLine($"unknown command: {line}");
            return;
        }
        Console.WriteLine(Status());
    }

    public static string Status()
    {
        var player = PlayerController.instance;
        var t = player.transform;
        var refs = UIManager.Instance.refs;
        // Find skips inactive objects, so the template under Prefabs is never matched, and still
        // branch is printed when no active Vine exists.
        var vine = GameObject.Find("Vine");
        // anim prints empty until the player's AnimancerComponent plays a state, since
        // CurrentState starts null.
        return $"t={Time.time:0.00} player z={t.position.z:0.00} y={t.position.y:0.00} {(player.controller.isGrounded ? "grounded" : "in air")}"
            + $" parent={(t.parent ? t.parent.name : "none")} | anim={player.animancerController.animancerComponent.CurrentState?.Transition.name}"
            + $" mixer={player.animancerController._mixer.State.Parameter:0.00} | stars={refs.text.text}"
            + $" | start {Shown(refs.StartPanelCanvasGroup)} in-game {Shown(refs.inGameCanvasGroup)} fail {Shown(refs.levelFailCanvasGroup)}"
            + $" complete {Shown(refs.LevelOCmpletePanel)} flash {refs.flash.alpha:0.00} | camera={CameraSetup.instance.VirtualCamera.m_Follow?.name}"
            + $" | vine={(vine ? $"swaying at {vine.transform.position} turned {vine.transform.localEulerAngles.y:0}" : "still branch")}"
            + $" | follower={GameObject.Find("Follower")?.transform.position} heart={GameObject.Find("Heart")?.transform.position}"
            + $" | rope={GameObject.Find("RopeBody")?.transform.position}";
    }

    /// <summary>
    /// Reports activeSelf, not activeInHierarchy, plus the alpha to two places, as in hidden 0.00.
    /// </summary>
    static string Shown(CanvasGroup g) => $"{(g.gameObject.activeSelf ? "shown" : "hidden")} {g.alpha:0.00}";
}
