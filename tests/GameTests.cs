/*
 * Plays the game end to end through the host: each test builds a scene with Host.Start and feeds
 * it the lines Host.Play reads, either keys with seconds or "click NAME". It then checks the
 * report string, or the scene's objects found through FindObjectsOfType and GameManager.Instance.
 * Engine, input and host state are static, so each test opens with Host.Start, whose load destroys
 * whatever an earlier test left. The Game tests start from Land and then replay fixed routes whose
 * timings fit the positions and circle sizes the host builds, so moving those means retiming the
 * routes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test plays the scenes as the host builds them, with the keys and clicks as the host feeds them.
public class GameTests
{
    /// <summary>
    /// Looked up on each use rather than kept, so after a reload it gives whatever
    /// GameManager.Instance then holds.
    /// </summary>
    static GameManager Gm => GameManager.Instance;
    static Player Player => Gm.Player.GetComponent<Player>();
    /// <summary>
    /// Runs the lines in order and keeps only the last line's report; with no lines it returns the
    /// empty seed.
    /// </summary>
    static string Play(params string[] lines) => lines.Aggregate("", (_, line) => Host.Play(line));
    /// <summary>
    /// True only for an object active in the whole hierarchy, since FindObjectsOfType skips the
    /// rest. Every object has a Transform, so any object can be found by name this way.
    /// </summary>
    static bool Shown(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.name == name);

    // Into "Game" until the ship has landed and the tutorial pauses the game, with the player at (0, 2).
    static void Land()
    {
        Host.Start("Game");
        Play("3");
    }

    // Moving about inside the ship for 4 s while it makes the seed, out of the enemy's aim.
    static readonly string[] Wait = { "up 0.5", "right 0.5", "down 0.5", "left 0.5", "up 0.5", "right 0.5", "down 0.5", "left 0.5" };
    /// <summary>
    /// From (0, 2) the route goes left to the garbage at (-4, 2), right back to the ship, then Wait
    /// while the seed is made. It ends going left and down to the patch at (-4, -2), where space
    /// plants the seed.
    /// </summary>
    static readonly string[] Round1 = new[] { "left 1.35", "right 1" }.Concat(Wait).Concat(new[] { "left down 1.1", "space 0.1" }).ToArray();

    [Fact]
    public void SplashFadesAndStartLoadsSelectTwoSecondsLater()
    {
        Host.Start("Splash");
        var image = Object.FindObjectsOfType<splashscreen>()[0].image;
        Play("2.5");
        // By 2.5 s the splash image has begun to fade.
        Assert.True(image.color.a < 1);
        // The click is one frame and 1.9 s adds 114 more, about 1.92 s with no load yet. The next
        // 0.2 s adds 12 frames, so Select must load between about 1.92 and 2.12 s after the click.
        Assert.Equal("Splash", Play("click start", "1.9"));
        Assert.Equal("Select", Play("0.2"));
    }

    [Fact]
    public void SelectShipGrowsFliesUpAndLoadsGame()
    {
        Host.Start("Select");
        var ship = Object.FindObjectsOfType<shipMenu>()[0].transform;
        Play("1.2");
        // The ship has grown by 1.2 s, and Game is loaded within 3.2 s. StartsWith is used because
        // the Game report goes on past the scene name.
        Assert.True(ship.localScale.x > 1);
        Assert.StartsWith("Game", Play("2"));
    }

    [Fact]
    public void MenuCreditsCloseAndPlay_MoonTurnsBackAtItsBounds()
    {
        Host.Start("Menu");
        // The credits button toggles the panel, and the close button hides it too.
        Play("click credits");
        Assert.True(Shown("credits panel"));
        Play("click credits");
        Assert.False(Shown("credits panel"));
        Play("click credits", "click close");
        Assert.False(Shown("credits panel"));
        var moon = Object.FindObjectsOfType<moon>()[0];
        // Starting from index 3, the moon is expected at index 2 with dir set after 2.6 s, and
        // back at index 3 with dir cleared 4.1 s later.
        Play("2.6");
        Assert.True(moon.dir);
        Assert.True(moon.transform.parent.GetChild(2) == moon.transform);
        Play("4.1");
        Assert.False(moon.dir);
        Assert.True(moon.transform.parent.GetChild(3) == moon.transform);
        Assert.Equal("Select", Play("click play"));
    }

    [Fact]
    public void DialogueSpeakTypesALetterPerDelayAndStopHaltsIt()
    {
        Host.Start("Menu");
        var text = Object.FindObjectsOfType<WriteDialogue>()[0].TextDialogue;
        var dialogue = text.text;
        Play("click speak");
        // Before the click the text holds the whole line the host set; one frame after the click,
        // only its first letter is shown.
        Assert.Equal(dialogue[..1], text.text);
        Play("0.5", "click stop");
        // After 30 more frames and the stop click's frame, 10 to 12 letters of the line are shown;
        // a further second adds none.
        Assert.InRange(text.text.Length, 10, 12);
        Assert.StartsWith(text.text, dialogue);
        var typed = text.text;
        Play("1");
        Assert.Equal(typed, text.text);
    }

    [Fact]
    public void ShipLandsThePlayerAppearsAndTheTutorialPausesUntilAKey()
    {
        Land();
        Assert.True(Gm.Ship.transform.position.y <= 3.28f);
        Assert.True(Gm.Player.activeSelf && Gm.time.gameObject.activeSelf && Gm.timerslider.gameObject.activeSelf);
        Assert.True(Gm.containerTutorial.activeSelf);
        // While the tutorial is up, a second without keys leaves the clock unchanged. Space ends
        // the tutorial, the enemy turns active and the clock runs.
        var seconds = Gm.seconds;
        Play("1");
        Assert.Equal(seconds, Gm.seconds);
        Play("space 0.5");
        Assert.False(Gm.containerTutorial.activeSelf);
        Assert.True(Gm.Enemy.GetComponent<Enemy>().active);
        Assert.True(Gm.seconds < seconds);
    }

    [Fact]
    public void ARoundCollectsRecyclesAndPlants()
    {
        Land();
        Play(Round1[0]);
        Assert.True(Player.colect != null);
        Assert.Equal(1, Gm.tutorial);
        Play(Round1[1]);
        Assert.True(Player.colect == null && Gm.Ship.GetComponent<Ship>().Shipseed);
        Assert.Equal(2, Gm.tutorial);
        Play(Wait);
        Assert.True(Player.seed);
        Assert.Equal(3, Gm.tutorial);
        // Round1[^2..] is the last two lines: the move to the patch and the space press that
        // plants the seed.
        Assert.Contains("seeds 1 tutorial 4", Play(Round1[^2..]));
        Assert.True(Player.locals[0].activeSelf && !Player.colliders[0].activeSelf && !Player.planting);
        // Single succeeds because the tree original under the inactive prefabs holder is never
        // found, only the planted copy.
        var tree = Object.FindObjectsOfType<Tree>().Single();
        Play("1");
        var d = tree.transform.position - Player.colliders[0].transform.position;
        Assert.True(d.x * d.x + d.y * d.y < 1.2f);
        // The plant's parent is the copy, not the original, because Instantiate points the copied
        // plants array at the copied children. The plant has grown from 0.1 to over 0.5 in height.
        Assert.True(tree.plants[0].transform.parent == tree.transform && tree.plants[0].transform.localScale.y > 0.5f);
        // The sorting order is the tree's y times -100, cut to an integer: at y = -2 it is 200.
        Assert.Equal((int)(tree.transform.position.y * -100), tree.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void WinThreePlantsThenIntoTheShipLoadsMenu()
    {
        Land();
        Play(Round1);
        // Round 2: the garbage at (4, 2) to the ship, the seed to the patch at (4, -2).
        Play(new[] { "right up 1.1", "right 1.65", "left 1" }.Concat(Wait).Concat(new[] { "down 1.1", "right 1.1", "space 0.1" }).ToArray());
        // Round 3: the garbage at (0, -2) to the ship, waiting across the enemy's aim, the seed to the patch at (0, -5).
        var across = Enumerable.Repeat(new[] { "right up 0.5", "left down 0.5" }, 4).SelectMany(l => l);
        Play(new[] { "left 1.4", "left up 0.6", "right up 0.5" }.Concat(across).Concat(new[] { "down 2.3", "space 0.1" }).ToArray());
        Assert.Equal(3, Gm.seeds);
        Assert.True(Gm.win);
        // Holding up for 2.3 s reaches the ship, and Menu loads within 2 s more.
        Play("up 2.3");
        Assert.True(Gm.EnterShip);
        Assert.Equal("Menu", Play("2"));
    }

    [Fact]
    public void APlayerWhoStandsStillIsShot()
    {
        Land();
        // Space ends the tutorial, and standing still for five seconds is enough for the enemy to
        // shoot the player.
        Play("space 0.1", "5");
        Assert.True(Gm.gameover);
        Assert.Equal("Menu", Play("2.1"));
    }

    [Fact]
    public void WhenTheClockRunsOutThePlayerDiesTheScreenFadesAndMenuLoads()
    {
        Land();
        Play("left down 1.1");
        // Round the enemy, across its aim, a tenth of a second a line.
        var lap = new[] { ("down", 31), ("right down", 22), ("right", 31), ("right up", 22), ("up", 31), ("left up", 22), ("left", 31), ("left down", 22) };
        foreach (var (keys, tenths) in Enumerable.Repeat(lap, 4).SelectMany(l => l))
            for (int i = 0; i < tenths && Gm.seconds > 0; i++) Play(keys + " 0.1");
        Assert.True(Gm.gameover && Gm.Player.GetComponent<Animator>().bools["death"]);
        // Report empties the clip lists, so this report names only clips played during this
        // second, and the death clip is not among them.
        Assert.DoesNotContain("death", Play("1"));
        Assert.True(Gm.Fade.GetComponent<Image>().color.a > 0);
        Assert.Equal("Menu", Play("1.1"));
    }

    [Fact]
    public void PauseStopsTheClockAndMenuLeavesForAGameThatRuns()
    {
        Land();
        Play("space 0.1", "click pause");
        Assert.True(Shown("pause panel"));
        var seconds = Gm.seconds;
        // Holding space for a second while paused changes neither the clock nor the panel.
        Play("space 1");
        Assert.Equal(seconds, Gm.seconds);
        Assert.True(Shown("pause panel"));
        Play("click pause", "1");
        Assert.False(Shown("pause panel"));
        Assert.True(Gm.seconds < seconds);
        Play("click pause");
        Assert.Equal("Menu", Play("click menu"));
        Assert.Equal("Select", Play("click play"));
        // No Host.Start comes in between, so timeScale is not reset by the host. The Select ship
        // can only take the run into Game within 4 s if time runs after leaving a paused game.
        Assert.StartsWith("Game", Play("4"));
    }
}
