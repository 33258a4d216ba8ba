/*
 * Plays Level1 through the host's own text commands and checks what the scripts leave behind:
 * positions, velocities, gravity, animator parameters, camera size and printed output. Before each
 * test the constructor reloads the menu and clicks Start, so each begins in a newly built Level1,
 * while the engine's frame count and other static state carry over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static: the tests stay in one class, which xunit runs one at a time.
public class GameTests
{
    public GameTests()
    {
        // Held axes survive frames and reloads, so one left by an earlier test would keep moving a
        // character; pressed keys need no clearing, as every frame clears them.
        Input.axes.Clear();
        Program.Load();
        Program.Run("click Start");
    }

    static void Run(params string[] lines) { foreach (var line in lines) Program.Run(line); }
    static GameObject Find(string name) => GameObject.Find(name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static object Param(string name, string parameter) => Get<Animator>(name).parameters.GetValueOrDefault(parameter);

    [Fact]
    public void StartLoadsLevel1()
    {
        Assert.Null(Find("Start"));
        foreach (var name in new[] { "Archer", "Locksmith", "Main Camera", "Cuerda", "Box", "Door", "Stairs", "Floor" })
            Assert.NotNull(Find(name));
    }

    [Fact]
    public void ClickedCharacterIsTheOnlyOneControlledAndTheCameraFollowsIt()
    {
        // The camera's offset from the archer, to check it keeps the same offset from the newly
        // chosen character.
        var offset = Find("Main Camera").transform.position - Find("Archer").transform.position;
        Run("click Locksmith");
        Assert.False(Get<PlayerMovement>("Archer").isPlaying);
        Assert.True(Get<PlayerMovement>("Locksmith").isPlaying);
        Assert.Equal(Find("Locksmith").transform.position + offset, Find("Main Camera").transform.position);
    }

    [Fact]
    public void HorizontalWalksOnlyTheControlledCharacter()
    {
        Run("hold Horizontal 1", "wait 0.5");
        // Half a second is 25 frames, so reaching x 2 from 0 means 0.08 units a frame, checked to
        // three decimal places.
        Assert.Equal(2, Find("Archer").transform.position.x, 3);
        Assert.Equal(3, Find("Locksmith").transform.position.x);
        Assert.Equal(true, Param("Archer", "walking"));
        Run("hold Horizontal 0", "wait 0.04");
        Assert.Equal(false, Param("Archer", "walking"));
    }

    [Fact]
    public void SpaceJumpsAgainOnlyAfterTouchingTheFloor()
    {
        var body = Get<Rigidbody2D>("Archer");
        Run("press Space", "wait 0.02");
        Assert.Equal(new Vector2(0, 4), body.velocity);
        // With no physics step, velocity stays at whatever was last set, so it is zeroed to see
        // whether the next Space sets it again.
        body.velocity = Vector2.zero;
        Run("press Space", "wait 0.02");
        Assert.Equal(Vector2.zero, body.velocity);
        Run("hit Archer Floor", "press Space", "wait 0.02");
        Assert.Equal(new Vector2(0, 4), body.velocity);
        body.velocity = Vector2.zero;
        // The floor contact counts while the locksmith is controlled, so the archer may jump once
        // chosen again.
        Run("click Locksmith", "hit Archer Floor", "click Archer", "press Space", "wait 0.02");
        Assert.Equal(new Vector2(0, 4), body.velocity);
    }

    [Fact]
    public void StairsTurnGravityOffAndVerticalClimbs()
    {
        var body = Get<Rigidbody2D>("Archer");
        // Nothing but MovePosition moves a body, so a rise in y shows the climb itself moved the
        // archer.
        Run("enter Archer Stairs", "hold Vertical 1", "wait 0.2");
        Assert.Equal(0, body.gravityScale);
        Assert.True(body.position.y > 0);
        Run("exit Archer Stairs");
        Assert.Equal(1, body.gravityScale);
    }

    [Fact]
    public void QTogglesTheZoomBetweenFourAndTen()
    {
        Run("wait 1");
        Assert.Equal(4, Camera.main.orthographicSize);
        Run("press Q", "wait 1");
        Assert.Equal(10, Camera.main.orthographicSize);
        Run("press Q", "wait 1");
        Assert.Equal(4, Camera.main.orthographicSize);
    }

    [Fact]
    public void XShootsAnArrowAtTheSpawnerASecondLater()
    {
        // The press frame sets shoot but spawns nothing; 50 frames later the clone, named
        // Flecha(Clone) by Instantiate, stands at the spawner and shoot is false again.
        Run("press X");
        Assert.Equal(true, Param("Archer", "shoot"));
        Assert.Null(Find("Flecha(Clone)"));
        Run("wait 1");
        Assert.Equal(Find("Spawner").transform.position, Find("Flecha(Clone)").transform.position);
        Assert.Equal(false, Param("Archer", "shoot"));
    }

    [Fact]
    public void Fire1ShootsAnArrowAtTheSpawnerAtOnce()
    {
        Run("wait 0.1");
        Assert.Null(Find("Flecha(Clone)"));
        Run("press Fire1");
        Assert.Equal(Find("Spawner").transform.position, Find("Flecha(Clone)").transform.position);
    }

    [Fact]
    public void ArrowSpeedsUpAndBreaksOnAnythingButAPlayer()
    {
        Run("press Fire1", "wait 0.1");
        var arrow = Find("Flecha(Clone)").transform;
        var xs = new List<float>();
        // Samples x three times, 5 frames apart; a larger later gap means the arrow speeds up.
        for (var i = 0; i < 3; i++, Run("wait 0.1")) xs.Add(arrow.position.x);
        Assert.True(xs[2] - xs[1] > xs[1] - xs[0] && xs[1] > xs[0]);
        // Hitting a Player leaves destroy unset even a second later, while hitting the box sets it
        // and the clone is gone within 50 frames.
        Run("hit Flecha(Clone) Archer", "wait 1");
        Assert.Null(Param("Flecha(Clone)", "destroy"));
        Run("hit Flecha(Clone) Box");
        Assert.Equal(true, Param("Flecha(Clone)", "destroy"));
        Run("wait 1");
        Assert.Null(Find("Flecha(Clone)"));
    }

    [Fact]
    public void ArrowCutsTheRopeSoTheBoxFallsAndTheRopeBreaks()
    {
        // Captures standard output to find the line PlayClipAtPoint prints for the rope's sound.
        var output = new StringWriter();
        Console.SetOut(output);
        Run("enter Archer Cuerda");
        Assert.Null(Param("Cuerda", "cayendo"));
        Assert.NotNull(Find("Box"));
        Run("press Fire1", "enter Flecha(Clone) Cuerda");
        Assert.Equal(true, Param("Cuerda", "cayendo"));
        Assert.Null(Find("Box"));
        Run("wait 1");
        Assert.Null(Find("Cuerda"));
        Assert.Contains("sound rompe", output.ToString());
    }

    [Fact]
    public void LocksmithOpensTheLockedDoor()
    {
        Run("hit Locksmith Floor");
        Assert.NotNull(Find("Floor"));
        Run("hit Locksmith Door");
        Assert.Null(Find("Door"));
    }
}
