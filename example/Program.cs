// Does the engine's part: loads the scene that Unity would load, then plays it frame by frame from typed input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    // Each line, such as "60, Vertical=1, e", plays that many frames with those axes and keys held.
    public static void Main()
    {
        // Invariant culture makes float.Parse read a dot as the decimal mark and keeps the F2 and
        // F3 output below the same on every locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        LoadScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // "60, Vertical=1, e" becomes ["60"], ["Vertical", "1"], ["e"].
            var parts = line.Split(',').Select(part => part.Trim().Split('=')).ToArray();
            // A line is skipped unless it starts with a whole frame count and every later piece is
            // a bare key or name=number. An empty line fails the count, and "Vertical=x" fails the
            // number. A negative count plays no frames.
            if (!int.TryParse(parts[0][0], out int frames) || parts.Skip(1).Any(part => part.Length > 2 || part.Length == 2 && !float.TryParse(part[1], out _)))
            {
                Console.WriteLine($"Cannot read \"{line}\"; skipped.");
                continue;
            }

            // Input is reset per line, so anything held on one line is released on the next unless
            // named again.
            Input.axes.Clear();
            Input.keys.Clear();
            foreach (var part in parts.Skip(1))
            {
                // The name is trimmed again because "Vertical = 1" leaves a space before the '='.
                if (part.Length == 2) { Input.axes[part[0].Trim()] = float.Parse(part[1]); } else { Input.keys.Add(part[0]); }
            }

            // Each frame advances the clock by 1/60 s, so a count of 60 plays one second.
            for (int i = 0; i < frames; i++) { PlayerLoop.PlayFrame(1f / 60); }
            // Instantiate names a copy with "(Clone)", so this path reaches the working player and
            // not the inactive prefab.
            Transform player = GameObject.Find("Mine/Player(Clone)").transform;
            Console.WriteLine($"Player {player.position} {player.localEulerAngles}");
            foreach (var repairable in UnityEngine.Object.FindObjectsOfType<Repairable>())
            {
                Console.WriteLine($"{repairable.gameObject.name} {repairable.transform.position} {repairable.HealthPercentage:F3}");
            }
        }
    }

    // Replaces whatever was loaded with the prefabs, under a holder that is not active, the mine and a robot.
    public static void LoadScene()
    {
        // Clearing first gives every call an empty scene, a zero clock and fresh Awake and Start
        // calls.
        PlayerLoop.Clear();
        var prefabs = new GameObject("Prefabs");
        // PlayerLoop runs only active scripts, so only copies of these prefabs run, never the
        // prefabs themselves.
        prefabs.SetActive(false);
        GameObject Prefab(string name) => AddChild(prefabs, name);

        var player = Prefab("Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<Controllable>();
        var repairingClip = new AnimationClip { name = "Repairing", length = 0.5f };
        Set(player.AddComponent<Repairing>(), ("repairRate", 3f), ("repairingAnimationClip", repairingClip));
        // Animator.Play finds a state only among its clips, so "Repairing" must be listed here to
        // be playable.
        AddChild(player, "Hands").AddComponent<Animator>().clips = new[] { repairingClip };

        var pillar = Prefab("Pillar");
        Set(pillar.AddComponent<Repairable>(), ("healthDecreaseRatePerSecond", 60));
        var breakingClip = new AnimationClip { name = "Breaking", length = 0.5f };
        var collapsingClip = new AnimationClip { name = "Collapsing", length = 1.5f };
        Set(pillar.AddComponent<PillarAnimationControlling>(), ("breakingAnimationClip", breakingClip), ("collapsingAnimationClip", collapsingClip));
        AddSprite(pillar, breakingClip, collapsingClip);

        // Mine is an active root, so its script runs from the first frame.
        Set(new GameObject("Mine").AddComponent<MineGenerating>(),
            ("tilePrefab", Prefab("Tile")), ("wallPrefab", Prefab("Wall")), ("groundAndCeilingPrefab", Prefab("GroundAndCeiling")),
            ("playerPrefab", player), ("pillarPrefab", pillar), ("startingAngle", 180f));

        var robot = new GameObject("Robot");
        robot.transform.position = new Vector3(22, 0, -10);
        // Twice a pillar's rate, so the robot reaches zero in half the frames.
        Set(robot.AddComponent<Repairable>(), ("healthDecreaseRatePerSecond", 120));
        var healthyClip = new AnimationClip { name = "Healthy", length = 1 };
        var explodingClip = new AnimationClip { name = "Exploding", length = 2 };
        Set(robot.AddComponent<RobotAnimationControlling>(),
            ("healthyAnimationClip", healthyClip), ("breakingAnimationClip", breakingClip), ("explodingAnimationClip", explodingClip));
        // breakingClip is shared with the pillar. The Animator only reads a clip's name and
        // length.
        AddSprite(robot, healthyClip, breakingClip, explodingClip);
    }

    private static GameObject AddChild(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static void AddSprite(GameObject owner, params AnimationClip[] clips)
    {
        var sprite = AddChild(owner, "Sprite");
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>().clips = clips;
        Set(sprite.AddComponent<FacingPlayer>(), ("damp", 5));
    }

    // Sets serialized private fields as Unity's loader does.
    internal static void Set(Component component, params (string Name, object Value)[] fields)
    {
        foreach (var field in fields)
        {
            // These flags find only non-public instance fields declared by the component's own
            // class. A misspelled name gives null, and the call then throws.
            component.GetType().GetField(field.Name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, field.Value);
        }
    }
}
