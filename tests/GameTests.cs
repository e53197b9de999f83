/*
 * Drives the game through Example.Command as a player would and checks the state line, or objects
 * found by name, after each sequence. The constructor reloads Level 1 and clears the last played
 * sound, since xUnit builds a fresh instance for each test while the engine's state stays static.
 * Run sends its commands in order and returns only the state after the last.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's static state, run one at a time.
public class GameTests
{
    public GameTests()
    {
        Example.Start();
        AudioSource.lastPlayed = null;
    }

    /// <summary>
    /// ToArray makes every command run; Last on the bare Select could run only the final one.
    /// </summary>
    static string Run(params string[] commands) => commands.Select(Example.Command).ToArray().Last();

    [Fact]
    public void PaddlesFollowTheMouseWithinTheirBounds()
    {
        Assert.Contains("paddle x 12.34 | side paddle y 5.67", Run("mouse 1234 567"));
        // The expected values clamp the paddles: x stays within 1 to 17 and the side paddle within
        // 1 to 10.
        Assert.Contains("paddle x 1.00 | side paddle y 10.00", Run("mouse 50 5000"));
        Assert.Contains("paddle x 17.00 | side paddle y 1.00", Run("mouse 5000 0"));
    }

    [Fact]
    public void OrangeRidesThePaddleUntilTheClickAndBouncesOnlyWhenThrown()
    {
        Run("mouse 1234 500", "hit Paddle");
        Assert.Equal(12.34f, GameObject.Find("Orange").transform.position.x, 0.001f);
        Assert.Equal(0.575f, GameObject.Find("Orange").transform.position.y);
        Assert.Null(AudioSource.lastPlayed);

        // The click throws the orange, so the state shows its velocity rather than where it is
        // held.
        Assert.Contains("Orange thrown, velocity (2.00, 15.00)", Run("click", "mouse 100 500"));
        Run("hit Side Paddle");
        Assert.StartsWith("orange bounce ", AudioSource.lastPlayed.name);
        var velocity = GameObject.Find("Orange").GetComponent<Rigidbody2D>().velocity;
        // A bounce off the side paddle may raise each velocity part by up to 0.2.
        Assert.InRange(velocity.x, 2f, 2.2f);
        Assert.InRange(velocity.y, 15f, 15.2f);
    }

    [Fact]
    public void OrangeMakesAPoorManHappyAndTheCoinTheRichMan()
    {
        var state = Run("mouse 500 500", "click", "hit Poor Man 1");
        Assert.Contains("Orange hidden | Coin held at (5.00, 0.58) | happy: Poor Man 1 |", state);
        Assert.Equal("victory", AudioSource.lastPlayed.name);
        Assert.False(GameObject.Find("Poor Man 1").GetComponent<Collider2D>().enabled);

        state = Run("click", "hit Rich Man");
        Assert.Contains("Orange held at (5.00, 0.58) | Coin hidden | happy: Poor Man 1, Rich Man |", state);
    }

    [Fact]
    public void WrongItemMakesTheManSayHuhForASecond()
    {
        Assert.Contains("happy:  | huh: Rich Man |", Run("click", "hit Rich Man"));
        Assert.Equal("huh", AudioSource.lastPlayed.name);
        // 0.9 s is 54 frames and the huh face still shows; 6 more frames reach one second and
        // clear it.
        Assert.Contains("huh: Rich Man |", Run("wait 0.9"));
        Assert.Contains("happy:  | huh:  |", Run("wait 0.1"));

        Assert.Contains("happy: Poor Man 1 | huh: Poor Man 2 |", Run("hit Poor Man 1", "click", "hit Poor Man 2"));
    }

    [Fact]
    public void AHappyManIsNotReachedAgain()
    {
        // Poor Man 1 is already happy, so his disabled collider ignores the third throw, and four
        // seconds later no scene has loaded.
        var state = Run("click", "hit Poor Man 1", "click", "hit Rich Man", "click", "hit Poor Man 1", "wait 4");
        Assert.Contains("Level 1 |", state);
        Assert.Contains("Orange thrown", state);
    }

    [Fact]
    public void AllThreeHappyWinAndLoadTheNextLevelAfterThreeSeconds()
    {
        var state = Run("click", "hit Poor Man 1", "click", "hit Rich Man", "click", "hit Poor Man 2");
        Assert.Contains("victory: Victory!", state);
        Assert.Equal("win", AudioSource.lastPlayed.name);
        // 2.9 s is 174 frames, short of three seconds; 12 more frames pass it and Level 2 loads.
        Assert.StartsWith("Level 1 |", Run("wait 2.9"));
        Assert.StartsWith("Level 2 | Lives 3 |", Run("wait 0.2"));
    }

    [Fact]
    public void EachFallCostsALifeAndTheThirdLoses()
    {
        Assert.Contains("Lives 2 | cursor hidden | paddle x 9.00 | side paddle y 5.00 | Orange held",
            Run("mouse 900 500", "click", "hit Lose Collider"));
        // The third fall loads Lose Screen, whose lives text the test expects to be empty.
        Assert.StartsWith("Lose Screen |  | cursor shows", Run("hit Lose Collider", "hit Lose Collider"));
        Assert.Equal("lose", AudioSource.lastPlayed.name);
        AudioSource.lastPlayed = null;
        // No sound plays in the second after the loss.
        Assert.EndsWith("sound: ", Run("wait 1"));
    }

    [Fact]
    public void ButtonsLoadTheMenuAndTheNextSceneAndQuit()
    {
        Assert.StartsWith("Start Menu |", Run("menu"));
        Assert.StartsWith("Level 1 |", Run("next"));
        bool quit = false;
        Application.quitting += () => quit = true;
        Run("quit");
        Assert.True(quit);
    }

    [Fact]
    public void OnlyTheBreakableBlockBreaks()
    {
        Run("click", "hit Breakable Block", "hit Solid Block");
        Assert.Null(GameObject.Find("Breakable Block"));
        Assert.NotNull(GameObject.Find("Solid Block"));
    }
}
