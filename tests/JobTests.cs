/*
 * Xunit tests that check the mine, the player, decay, repair and animation against numbers traced
 * from the scene that LoadScene builds. The constructor reloads the scene before every test.
 * LoadScene clears the static scene list, the clock, the input and the Awake and Start records, so
 * no test sees another's state. Parallel runs are disabled because those statics are shared. Play
 * sets the input and steps PlayerLoop. The Player, Robot and Pillars properties read the scene
 * again on each access, so they reflect objects added or destroyed since.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the scene afresh and plays it through the stand-in's frame loop, as the start does.
public class JobTests
{
    public JobTests()
    {
        Program.LoadScene();
    }

    private static Transform Player => GameObject.Find("Mine/Player(Clone)").transform;
    private static Repairable Robot => GameObject.Find("Robot")?.GetComponent<Repairable>();
    /// <summary>
    /// The robot is dropped from the end only while it exists, which relies on its Repairable
    /// coming last in scene order. Once it is destroyed, nothing is skipped.
    /// </summary>
    private static Repairable[] Pillars => UnityEngine.Object.FindObjectsOfType<Repairable>().SkipLast(Robot == null ? 0 : 1).ToArray();

    // Plays frames holding the axes (at 1) and one-letter keys named, all else released.
    private static void Play(int frames, params string[] held)
    {
        Input.axes.Clear();
        Input.keys.Clear();
        foreach (var name in held)
        {
            // "e" becomes a held key, while "Vertical" or "Mouse X" becomes an axis held at 1.
            if (name.Length == 1) { Input.keys.Add(name); } else { Input.axes[name] = 1; }
        }

        for (int i = 0; i < frames; i++) { PlayerLoop.PlayFrame(1f / 60); }
    }

    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // A tolerance of 0.01 covers float rounding in the rotation maths.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, was {actual}");
    }

    // Falls to the floor, then walks down the corridor to the middle of cell (4, 5).
    private static void WalkToCell45()
    {
        // One second lets the player fall from y 2.5 to the floor.
        Play(60);
        // At 6 units a second facing yaw 180, 160 frames move it 16 units along minus z, from (22,
        // 0, -2) to (22, 0, -18).
        Play(160, "Vertical");
    }

    [Fact]
    public void MineHoldsTilesWallsPillarsAndPlayerWhereTheMapPutsThem()
    {
        Play(1);
        var tiles = GameObject.Find("Mine").transform.children.Where(child => child.gameObject.name == "Tile(Clone)").ToList();
        // Only direct children of Mine named Tile(Clone) are counted, and walls are counted one
        // level below each tile.
        Assert.Equal(46, tiles.Count);
        Assert.Equal(66, tiles.Sum(tile => tile.children.Count(child => child.gameObject.name == "Wall(Clone)")));
        // Tile (0, 6) has walls "NW" and is turned by 90 degrees.
        AssertNear(new Vector3(26, 1.5f, -2), tiles[1].position);
        AssertNear(new Vector3(26, 2.78f, -2), tiles[1].GetChild(1).position);
        AssertNear(new Vector3(0, 180, 0), tiles[1].GetChild(1).rotation.eulerAngles);
        AssertNear(new Vector3(26, 2.78f, -0.4f), tiles[1].GetChild(2).position);
        AssertNear(new Vector3(0, 90, 0), tiles[1].GetChild(2).rotation.eulerAngles);
        Assert.Equal(18, Pillars.Length);
        AssertNear(new Vector3(20.5f, 1.5f, -19.5f), Pillars[2].transform.position);
        // The player starts above the floor, at height 2.5, with the yaw of 180 passed as
        // startingAngle.
        AssertNear(new Vector3(22, 2.5f, -2), Player.position);
        AssertNear(new Vector3(0, 180, 0), Player.rotation.eulerAngles);
    }

    [Fact]
    public void MouseTurnsTheYawAndTiltsThePitchUpToItsLimit()
    {
        // Two frames first, so that Awake and Start have run before input is read.
        Play(2);
        Play(1, "Mouse X");
        // One frame of Mouse X at 1 turns the yaw by 15 degrees, from 180 to 195.
        AssertNear(new Vector3(0, 195, 0), Player.localEulerAngles);
        Play(10, "Mouse Y");
        // 300 is -60 wrapped into 0-360 by eulerAngles, and ten frames of Mouse Y leave the pitch
        // held there.
        AssertNear(new Vector3(300, 195, 0), Player.localEulerAngles);
    }

    [Fact]
    public void PlayerFallsToTheFloorThenWalksAtSpeedWhereItFaces()
    {
        Play(60);
        AssertNear(new Vector3(22, 0, -2), Player.position);
        Play(60, "Vertical");
        // One second of Vertical moves 6 units. Facing yaw 180 makes that minus z, from -2 to -8.
        AssertNear(new Vector3(22, 0, -8), Player.position);
        Play(60, "Vertical", "Horizontal");
        // Both axes together keep the speed at 6, so each of x and z moves 6 × 0.7071 = 4.243
        // rather than 6.
        AssertNear(new Vector3(22 - 4.243f, 0, -8 - 4.243f), Player.position);
    }

    [Fact]
    public void HealthDecaysAtItsRateEachSecondAndStopsAtZero()
    {
        Play(1);
        // Runs after frame 1, once the pillars exist, so only pillar 1 decays at the halved rate.
        Program.Set(Pillars[1], ("healthDecreaseRatePerSecond", 30));
        Play(60);
        // Pillars made on frame 1 join on frame 2, so they decay for 60 frames. At a rate of 60
        // that gives 1 - 60/1000 = 0.94, which fits a maximum of 1000.
        Assert.Equal(0.94f, Pillars[0].HealthPercentage, 3);
        Assert.Equal(0.97f, Pillars[1].HealthPercentage, 3);
        // The robot exists from frame 1, so it decays for all 61 frames: 120 × 61/60 = 122, giving
        // 0.878.
        Assert.Equal(0.878f, Robot.HealthPercentage, 3);
        Play(449);
        // 510 frames at 2 a frame would pass 1000, and health stops at 0 instead of going
        // negative.
        Assert.Equal(0, Robot.HealthPercentage);
    }

    [Fact]
    public void PillarAtZeroCollapsesAndIsGoneOnceTheClipEnds()
    {
        // 1000 frames of decay at 1 a frame, from frame 2 to 1001, bring every pillar to exactly
        // 0.
        Play(1001);
        Assert.All(Pillars, pillar => Assert.Equal(0, pillar.HealthPercentage));
        Assert.True(Pillars[0].transform.GetChild(0).GetComponent<Animator>().enabled);
        Play(88);
        Assert.Equal(18, Pillars.Length);
        // The 1.5 s collapsing clip spans 90 frames, so 88 frames later the pillars remain and 3
        // frames later they are gone.
        Play(3);
        Assert.Empty(Pillars);
    }

    [Fact]
    public void RobotPlaysHealthyThenBreakingThenExplodingAndIsGoneOnceThatEnds()
    {
        var animator = Robot.transform.GetChild(0).GetComponent<Animator>();
        Play(249);
        // Healthy started on frame 1 and has length 1, so normalizedTime is (249 - 1)/60. The
        // stub's normalizedTime does not wrap.
        Assert.Equal(248f / 60, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 2);
        Play(1);
        // 250 frames at 2 a frame is 500 of 1000, which switches the robot to Breaking, and a new
        // state restarts at 0.
        Assert.Equal(0.5f, Robot.HealthPercentage);
        Assert.Equal(0, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
        Play(15);
        // 15 frames is 0.25 s of the 0.5 s Breaking clip.
        Assert.Equal(0.5f, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 2);
        Play(235);
        // At frame 500 the health reaches 0 and Exploding starts from 0.
        Assert.Equal(0, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
        // The 2 s Exploding clip spans 120 frames, so the robot is still there 118 frames in and
        // gone 3 frames later.
        Play(118);
        Assert.NotNull(Robot);
        Play(3);
        Assert.Null(Robot);
    }

    [Fact]
    public void SpriteTurnsTowardThePlayerAboutTheVerticalOnly()
    {
        WalkToCell45();
        Play(120);
        // From the pillar at (20.5, -19.5) to the player at (22, -18), x and z both grow by 1.5,
        // so the yaw is 45. The pitch stays 0 despite the 1.5 height gap.
        AssertNear(new Vector3(0, 45, 0), Pillars[2].transform.GetChild(0).rotation.eulerAngles);
    }

    [Fact]
    public void HoldingERepairsTheNearestLivingPillarInReachUpToItsMaximum()
    {
        WalkToCell45();
        Repairable inReach = Pillars[2], outOfReach = Pillars[3];
        Program.Set(inReach, ("repairRateMultiplier", 1.5));
        Play(60, "e");
        // By frame 220 the pillar has lost 219, leaving 781. Sixty frames then add 270 of repair
        // and take 60 of decay: 781 + 210 = 991.
        Assert.Equal(0.991f, inReach.HealthPercentage, 3);
        Assert.Equal(Pillars[0].HealthPercentage, outOfReach.HealthPercentage);
        Play(60, "e");
        // The health caps at the maximum instead of passing 1.
        Assert.Equal(1, inReach.HealthPercentage);
        Play(1000);
        Play(1, "e");
        // A pillar already at 0 is not repaired.
        Assert.Equal(0, inReach.HealthPercentage);
    }

    [Fact]
    public void StartPlaysTypedLinesAndSkipsOnesItCannotRead()
    {
        // Three lines: a plain second, a line with an unreadable axis value, and a second of
        // walking.
        Console.SetIn(new StringReader("60\n60, Vertical=x\n60, Vertical=1\n"));
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Main();
        var lines = output.ToString().Split(Environment.NewLine);
        Assert.Equal("Player (22.00, 0.00, -2.00) (0.00, 180.00, 0.00)", lines[0]);
        Assert.Equal("Robot (22.00, 0.00, -10.00) 0.880", lines[19]);
        Assert.Equal("Cannot read \"60, Vertical=x\"; skipped.", lines[20]);
        // The skipped line played nothing, so this second of walking starts from -2 and ends at
        // -8.
        Assert.StartsWith("Player (22.00, 0.00, -8.00)", lines[21]);
    }
}
