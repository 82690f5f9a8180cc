/*
 * The tests drive the game through Game.Play lines, just as standard input would, and check the
 * scene, positions, component fields and the sound lines printed to the console. xUnit makes a new
 * instance for each test, and its constructor captures console output and reloads the menu, so
 * every test begins on scene 0. Each frame lasts 0.02 s, so 50 frames make a second. The level
 * tests first call Level to leave the menu.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Output is redirected before Game.Start, so every "sound: name" line from AudioSource.Play
    /// lands in the writer the assertions search.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(output);
        Game.Start();
    }

    /// <summary>
    /// Each string runs one Game.Play line. A key counts as newly pressed only in the first frame
    /// of its line, because Engine.Frame clears the pressed set at the end of each frame.
    /// </summary>
    static void Keys(params string[] lines)
    {
        foreach (string line in lines) Game.Play(line);
    }

    /// <summary>
    /// Pressing Return on the lit PlayHL asks for scene 1, which loads at the end of that frame.
    /// The empty line then runs one frame in which the level's Start methods run.
    /// </summary>
    static void Level() => Keys("Return", "");
    /// <summary>
    /// Find looks only at active objects and takes the first match by name, so a hidden or missing
    /// name throws a NullReferenceException here.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static GameObject[] Tagged(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.CompareTag(tag)).ToArray();
    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    static void Place(string name, float x, float y, float z) => GameObject.Find(name).transform.position = new Vector3(x, y, z);
    static string Lit() => string.Join(",", Engine.objects.Where(o => o.activeInHierarchy && o.name.EndsWith("HL")).Select(o => o.name));
    static PlayerController Player => Get<PlayerController>("Player");
    static GameObject Held => Get<PlayerPickup>("Hands").heldObj;
    static Bridge Bridge => Get<Bridge>("Bridge");
    static Igloo Igloo => Get<Igloo>("Igloo");
    static GameController Controller => Get<GameController>("Controller");
    /// <summary>
    /// The beaver template under Prefabs is inactive, so this finds only spawned beavers. It gives
    /// null when none exists.
    /// </summary>
    static GameObject Beaver => Tagged("Beaver").FirstOrDefault();

    // A jump into the tree or the ice rock from a few units away, then a second to land.
    static void HitTree()
    {
        Place("Player", 0, 0.5f, 4);
        Keys("Space", "W *25", "*50");
    }

    static void HitRock()
    {
        Place("Player", 8, 0.5f, -2);
        Keys("Space", "W *20", "*50");
    }

    // Jumps into the tree, then picks up the wood it dropped.
    static void FetchWood()
    {
        HitTree();
        Place("Player", 0, 0.5f, 6.5f);
        Keys("E");
    }

    // Walks backwards into the bridge.
    static void ToBridge()
    {
        Place("Player", 0, 0.5f, -3);
        Keys("S *30");
    }

    static void ToIgloo()
    {
        Place("Player", -6, 0.5f, -0.5f);
        Keys("W *15");
    }

    [Fact]
    public void MenuKeysMoveTheHighlightAsTheButtonsAreLaidOut()
    {
        // Each pair is a key and the one highlight that must be lit after that key's single frame.
        foreach ((string key, string lit) in new[] { ("S", "CreditsHL"), ("D", "ControlsHL"), ("A", "CreditsHL"), ("D", "ControlsHL"), ("D", "QuitHL"), ("W", "CreditsHL"), ("W", "PlayHL"), ("DownArrow", "CreditsHL"), ("RightArrow", "ControlsHL"), ("DownArrow", "QuitHL"), ("UpArrow", "CreditsHL"), ("RightArrow", "ControlsHL"), ("LeftArrow", "CreditsHL"), ("RightArrow", "ControlsHL"), ("UpArrow", "PlayHL") })
        {
            Keys(key);
            Assert.Equal(lit, Lit());
        }
    }

    [Fact]
    public void ReturnOrEOpensCreditsAndControlsAndReturnClosesThem()
    {
        Keys("S", "Return");
        Assert.NotNull(GameObject.Find("CreditsPanel"));
        Assert.Null(GameObject.Find("StartPanel"));
        Keys("Return", "D", "E");
        Assert.NotNull(GameObject.Find("ControlsPanel"));
        Assert.Null(GameObject.Find("CreditsPanel"));
        Keys("Return");
        Assert.NotNull(GameObject.Find("StartPanel"));
        Assert.Null(GameObject.Find("ControlsPanel"));
    }

    [Fact]
    public void PlayLoadsTheLevelAndQuitEndsTheRun()
    {
        Keys("Return");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Game.Start reloads the menu with PlayHL lit. S twice moves the highlight to QuitHL, and
        // Application.Quit only sets Engine.quit.
        Game.Start();
        Keys("S", "S", "Return");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheMenuPlaysMenuMusicAndTheLevelGameMusic()
    {
        Keys("");
        Assert.Contains("sound: menuMusic", output.ToString());
        Assert.DoesNotContain("gameMusic", output.ToString());
        Level();
        Assert.Contains("sound: gameMusic", output.ToString());
    }

    [Fact]
    public void TheCountdownEndsInTheLosePanelAndReturnGoesToTheMenu()
    {
        Level();
        // Roughly 100 of the level's 120 seconds remain, which the timer text shows as 1:40.
        Controller.timeIntoGame = 19.97f;
        Keys("");
        Assert.Equal("1:40", Get<UnityEngine.UI.Text>("Time").text);
        // The two frames that follow carry the clock past the 120 s set in Scenes.Level.
        Controller.timeIntoGame = 119.99f;
        Keys("", "");
        Assert.NotNull(GameObject.Find("DeathPanel"));
        Assert.Null(GameObject.Find("TimerPanel"));
        Keys("Return");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PauseStopsTheTimerAndTheMovingParts()
    {
        Level();
        // Each of the three keys both opens and closes the pause panel. While the panel is open,
        // 20 frames of W move neither the player nor the patrolling bear, and the clock holds.
        foreach (string key in new[] { "Escape", "P", "Return" })
        {
            Keys(key);
            Assert.NotNull(GameObject.Find("PausePanel"));
            float time = Controller.timeIntoGame;
            Vector3 bear = At("Bear");
            Keys("W *20");
            Assert.Equal(time, Controller.timeIntoGame);
            Assert.Equal(0, At("Player").z);
            Assert.Equal(bear.x, At("Bear").x);
            Keys(key);
            Assert.Null(GameObject.Find("PausePanel"));
        }
    }

    [Fact]
    public void ThePlayerWalksAlongItsFacingTurnsAndJumpsOnlyFromTheGround()
    {
        Level();
        Keys("W *10");
        Assert.Equal(1.8f, At("Player").z, 3);
        Assert.True(Get<Animator>("Model").GetBool("IsRunning"));
        Keys("");
        Assert.False(Get<Animator>("Model").GetBool("IsRunning"));
        Keys("S *5");
        Assert.Equal(1.2f, At("Player").z, 3);
        // 75 frames of D (1.5 s) turn the player half round, so its forward axis points along -z.
        // A turns it back.
        Keys("D *75");
        Assert.Equal(-1, Player.transform.forward.z, 3);
        Keys("A *75");
        Assert.Equal(1, Player.transform.forward.z, 3);
        // The second Space is pressed near the top of the first jump. Landing back at y = 0.5
        // shows that it started no new jump.
        Keys("Space", "*25");
        float top = At("Player").y;
        Assert.True(top > 1);
        Keys("Space", "*40");
        Assert.Equal(0.5f, At("Player").y, 3);
    }

    [Fact]
    public void TheCameraEasesAboveAndBehindThePlayer()
    {
        Level();
        Keys("W *20", "D *20", "*100");
        // The goal lies 6 above the player and 12 behind it along its current facing, the offset
        // Scenes.Level set between the camera and the player's start.
        Vector3 goal = At("Player") + new Vector3(0, 6, 0) + (-12 * Player.transform.forward);
        Assert.True((At("Camera") - goal).magnitude < 0.1f);
    }

    [Fact]
    public void ECarriesAPickupAtHalfSpeedAndDropsIt()
    {
        Level();
        // Ten frames of W bring the hands trigger over the ice item at z = 3.
        Keys("W *10", "E");
        Assert.Equal(pickUpType.ice, Held.GetComponent<PickUp>().type);
        Assert.Equal(5, Player.speed);
        Keys("E");
        Assert.True(Held == null);
        Assert.Equal(10, Player.speed);
    }

    [Fact]
    public void AJumpIntoTheTreeDropsWoodAndIntoTheRockDropsIce()
    {
        Level();
        Place("Player", 0, 0.5f, 4);
        Keys("Space", "W *25");
        // A positive stun shows the jump hit the tree. After the 50 frames, the player has been
        // pushed back below z = 4.
        Assert.True(Player.stun > 0);
        Assert.Contains("sound: hitTree", output.ToString());
        Keys("*50");
        Assert.True(At("Player").z < 4);
        Assert.Single(Tagged("Pickup"), p => p.GetComponent<PickUp>().type == pickUpType.wood);
        HitRock();
        Assert.Contains("sound: hitIce", output.ToString());
        // The rock built with destroyOnHit is gone after one hit, and the ice it dropped lies at
        // its x = 8.
        Assert.Null(GameObject.Find("IceRock"));
        Assert.Single(Tagged("Pickup"), p => p.transform.position.x == 8);
    }

    [Fact]
    public void WoodCarriedIntoTheBridgeBuildsItPlankByPlank()
    {
        Level();
        for (int plank = 1; plank <= 3; plank++)
        {
            FetchWood();
            Assert.Equal(5, Player.speed);
            ToBridge();
            Assert.Equal(plank, Bridge.cPlanks);
            Assert.True(Held == null);
            Assert.Equal(10, Player.speed);
            // The marker starts at z = -6 and moves 2 units per plank, to -8 and then -10. After
            // the third plank the bridge is finished and the marker is hidden.
            if (plank < 3) Assert.Equal(-6 - 2 * plank, Bridge.coli.transform.position.z);
        }
        Assert.True(Bridge.finished);
        Assert.False(Bridge.coli.activeSelf);
    }

    [Fact]
    public void IceCarriedIntoTheIglooBuildsItAndTheLastBlockWins()
    {
        Level();
        Keys("W *10", "E");
        ToIgloo();
        Assert.Equal(1, Igloo.cBlocks);
        HitRock();
        Place("Player", 8, 0.5f, 0.5f);
        Keys("E");
        ToIgloo();
        Keys("*40");
        Assert.NotNull(GameObject.Find("WinPanel"));
        Assert.Equal("0:" + Math.Floor(Controller.timeIntoGame).ToString("00"), Get<UnityEngine.UI.Text>("WinTime").text);
        Keys("Return");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ABeaverTakesTheLastPlankAndTheNextComesAnIntervalLater()
    {
        Level();
        Bridge.addPlank();
        // 495 frames make 9.9 s, just short of the spawner's 10 s interval. The 10 frames that
        // follow pass it.
        Keys("*495");
        Assert.Null(Beaver);
        Keys("*10");
        GameObject beaver = Beaver;
        Keys("*150");
        Assert.True(beaver.GetComponent<BeaverMove>().isThere);
        Keys("*250");
        Assert.Contains("sound: beaverSteal", output.ToString());
        Assert.Equal(0, Bridge.cPlanks);
        // The beaver has been destroyed, so == with null is true for it even though the reference
        // is still held.
        Assert.True(beaver == null);
        // No beaver exists about 16 s after the first one spawned, and one is present 2 s later.
        Keys("*400");
        Assert.Null(Beaver);
        Keys("*100");
        Assert.NotNull(Beaver);
    }

    [Fact]
    public void FQuacksHonksAndSendsABeaverInReachHome()
    {
        Level();
        // Pressing and stepping the Engine directly skips Game.Frame's AnimReset call, so QuakNow
        // stays set for the assertion. The next Keys line runs Game.Frame, which clears it.
        Engine.Press(KeyCode.F);
        Engine.Frame();
        Engine.Release(KeyCode.F);
        Assert.True(Get<Animator>("Model").GetBool("QuakNow"));
        Keys("");
        Assert.False(Get<Animator>("Model").GetBool("QuakNow"));
        Assert.Contains("sound: honk", output.ToString());
        Bridge.addPlank();
        // 600 frames (12 s) give a beaver time to spawn. From z = -10 a quack reaches it, and the
        // bridge keeps its one plank.
        Keys("*600");
        Place("Player", 0, 0.5f, -10);
        Keys("", "F");
        Assert.Contains("sound: beaverScared", output.ToString());
        Keys("*100");
        Assert.Null(Beaver);
        Assert.Equal(1, Bridge.cPlanks);
    }

    [Fact]
    public void BearsPatrolChaseAndSendThePlayerBack()
    {
        Level();
        EnemyPoints patrol = Get<EnemyPoints>("BearSight");
        var seen = new System.Collections.Generic.List<Vector3>();
        // Over 280 frames (5.6 s) each new target is recorded. The patrol visits the points in
        // order and wraps back to the first.
        for (int i = 0; i < 280; i++)
        {
            Keys("");
            if (seen.Count == 0 || seen.Last().x != patrol.desiredPoint.position.x || seen.Last().z != patrol.desiredPoint.position.z)
                seen.Add(patrol.desiredPoint.position);
        }
        Assert.Equal(new[] { "(16.0, 0.5, 12.0)", "(16.0, 0.5, 16.0)", "(12.0, 0.5, 12.0)", "(16.0, 0.5, 12.0)" }, seen.Select(p => p.ToString()));
        Vector3 bear = At("Bear");
        // Three units toward -z from the bear is inside its 8-wide sight box. The hit returns the
        // player to its start at (0, 0.5, 0).
        Place("Player", bear.x, 0.5f, bear.z - 3);
        Keys("*60");
        Assert.Contains("sound: bearAggro", output.ToString());
        Assert.Contains("sound: playerHit", output.ToString());
        Assert.Equal(new Vector3(0, 0.5f, 0), At("Player"));
        // The follower is the second Bear in object order. At its starting point its sight box
        // spans z from 9 to 15, so the player at z = 9.5 is inside it, and the bear closes in.
        GameObject follower = Tagged("Bear")[1];
        Place("Player", -12, 0.5f, 9.5f);
        Keys("*10");
        Assert.True(follower.transform.position.z < 11.5f);
    }

    [Fact]
    public void TheDeathPlaneReturnsIceAndThePlayerAndRemovesAnimals()
    {
        Level();
        GameObject ice = Tagged("Pickup")[0];
        // x = 30 lies beyond the ground's edge at 20, so the ice, the player and the bear fall
        // onto the death plane. The ice returns to the startPosition that PickUp recorded, the
        // player returns to its start, and the bear is removed.
        ice.transform.position = new Vector3(30, 0.25f, 3);
        Place("Player", 30, 0.5f, 0);
        Tagged("Bear")[1].transform.position = new Vector3(30, 0.5f, 12);
        Keys("*100");
        Assert.Equal(new Vector3(0, 0.25f, 3), ice.transform.position);
        Assert.Equal(new Vector3(0, 0.5f, 0), At("Player"));
        Assert.Single(Tagged("Bear"));
        Keys("*500");
        // After these frames a beaver has spawned. Placing it inside the death plane removes it
        // within two frames.
        Beaver.transform.position = new Vector3(0, -10, -16);
        Keys("", "");
        Assert.Null(Beaver);
    }

    [Fact]
    public void TheLeftKeyMovesOnlyFromControls()
    {
        foreach ((string key, string lit) in new[] { ("A", "PlayHL"), ("S", "CreditsHL"), ("LeftArrow", "CreditsHL"), ("S", "QuitHL"), ("A", "QuitHL") })
        {
            Keys(key);
            Assert.Equal(lit, Lit());
        }
    }

    [Fact]
    public void NothingIsLiftedOutOfReachAndNothingIsBuiltFromTheWrongItem()
    {
        Level();
        // At the start nothing lies within the hands' reach, so E lifts nothing and the speed
        // stays 10.
        Keys("E");
        Assert.True(Held == null);
        Assert.Equal(10, Player.speed);
        Keys("W *10", "E");
        ToBridge();
        Assert.Equal(0, Bridge.cPlanks);
        Assert.Equal(pickUpType.ice, Held.GetComponent<PickUp>().type);
        Keys("E");
        FetchWood();
        ToIgloo();
        Assert.Equal(0, Igloo.cBlocks);
        Assert.Equal(pickUpType.wood, Held.GetComponent<PickUp>().type);
        // Three planks finish the bridge, after which carried wood is kept rather than built in.
        for (int i = 0; i < 3; i++) Bridge.addPlank();
        ToBridge();
        Assert.Equal(3, Bridge.cPlanks);
        Assert.Equal(pickUpType.wood, Held.GetComponent<PickUp>().type);
    }

    [Fact]
    public void TheTreeGivesNothingToAWalkOrWhileItsWoodStillLies()
    {
        Level();
        Place("Player", 0, 0.5f, 4);
        // Walking into the tree gives no wood. The second of the two hits gives none while the
        // first wood still lies there, and only one hitTree sound is printed.
        Keys("W *20");
        HitTree();
        HitTree();
        Assert.Single(Tagged("Pickup"), p => p.GetComponent<PickUp>().type == pickUpType.wood);
        Assert.Single(output.ToString().Split('\n'), l => l == "sound: hitTree");
    }

    [Fact]
    public void QuacksOnlyHonkWithoutABeaverAndClearTheSpawnAndAFinishedBridgeLosesNoPlank()
    {
        Level();
        Keys("F");
        Assert.Contains("sound: honk", output.ToString());
        Assert.DoesNotContain("beaverScared", output.ToString());
        // 505 frames bring the first beaver. A quack from z = -13, three units from the spawner,
        // removes it.
        Keys("*505");
        GameObject beaver = Beaver;
        Place("Player", 0, 0.5f, -13);
        Keys("", "F", "");
        Assert.True(beaver == null);
        Place("Player", 0, 0.5f, 0);
        Bridge.addPlank();
        // A later beaver reaches the bridge. Once the bridge is finished it takes no plank and is
        // gone by the end.
        Keys("*600");
        Assert.True(Beaver.GetComponent<BeaverMove>().isThere);
        Bridge.addPlank();
        Bridge.addPlank();
        Keys("*350");
        Assert.Equal(3, Bridge.cPlanks);
        Assert.DoesNotContain("beaverSteal", output.ToString());
        Assert.Null(Beaver);
    }
}
