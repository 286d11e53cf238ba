/*
 * Drives the maze level through Game commands and the Maze helpers. The tests cover the landing
 * dialogue and walking, and a mine hit with its game-over, try-again and reset paths. They then
 * follow the walk to the castle, the gear cipher and the king's death. After that come the return
 * trip with hidden mines, the ending and its score, and the kept high scores. Each test starts
 * from a fresh profile, mostly through Maze.Land or ToThePuzzle. It reads the game state from the
 * text screens Game returns and from Engine.Objects.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MazeTests
{
    /// <summary>
    /// Text comes through the static LocalizationManager.locman, so the expected lines follow the
    /// profile's language, which is English under Fresh.Profile's default.
    /// </summary>
    static string Text(string key) => LocalizationManager.locman.GetLocalizedValue(key);
    static bool Shown(string name) => Engine.Objects.Any(g => g.name == name);

    [Fact]
    public void MinefieldHasAFreeRouteAndEveryMineIsRegistered()
    {
        Maze.Land();
        // On Maze's grid of 0.8 by 0.9, (0, 0) is the pirate's start at (-5.2, -4.1), and (15, 9)
        // is the cell WalkTo uses to reach the castle.
        Assert.NotNull(Maze.Route((0, 0), (15, 9)));
        Assert.NotEmpty(Maze.Mines);
        // Ordering both sides by hash code compares them as sets whatever their order; null
        // entries in GameControl's list are left out first.
        Assert.Equal(Maze.Mines.OrderBy(m => m.GetHashCode()), GameControl.control.mines.Where(m => m != null).OrderBy(m => m.GetHashCode()));
    }

    [Fact]
    public void PirateWaitsForTheLandingDialogueThenWalks()
    {
        Fresh.Profile();
        Game.Start();
        Game.Command("key space");
        Game.Command("click play");
        for (int i = 0; i < 23; i++) Game.Command("click next");
        Assert.Contains("narrator: " + Text("landn1"), Game.Show());
        Assert.Contains("pirate: " + Text("landpirate1"), Game.Command("click next"));
        Assert.Contains("parrot: " + Text("landr1"), Game.Command("click next"));
        Game.Command("key right 10");
        // While the dialogue is still open, ten right steps leave the pirate at its start x of
        // -5.2.
        Assert.Equal(-5.2f, Maze.Pirate.transform.position.x, 3);
        Game.Command("click next");
        Engine.Hold("right");
        Engine.Frame(0.5f);
        // Half a second of held right moves the pirate 2.0 units, from -5.2 to -3.2, which is 4
        // units a second, or 0.08 a 0.02 s frame.
        Assert.Equal(-3.2f, Maze.Pirate.transform.position.x, 3);
        Assert.True(Maze.Pirate.GetComponent<Animator>().enabled);
        Engine.Release("right");
        // One 0.02 s frame after release is enough to switch the animator off.
        Engine.Frame(0.02f);
        Assert.False(Maze.Pirate.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void MineHitEndsTheGameThenTryAgainOrReset()
    {
        Maze.Land();
        // This puts the first mine at (-4.4, -4.1), cell (1, 0), beside the start, so five right
        // steps of 0.08 run into it.
        Maze.Mines[0].transform.position = new Vector3(-4.4f, -4.1f, 0);
        var screen = Game.Command("key right 5");
        Assert.Contains("score: " + Text("gameover"), screen);
        Assert.Contains("sounds: blast", screen);
        Assert.Single(GameControl.control.highscores);
        Assert.DoesNotContain("score:", Game.Command("click tryagain"));

        // After try again, walking left three and right three steps crosses the same place, and
        // the screen then offers both reset and tryagain.
        Game.Command("key left 3");
        screen = Game.Command("key right 3");
        Assert.Contains("buttons: reset tryagain", screen);
        screen = Game.Command("click reset");
        Assert.Contains("narrator: " + Text("landn1"), screen);
        Assert.Equal(-5.2f, Maze.Pirate.transform.position.x, 3);
        // Reset restores the landing dialogue and the start x, and the second hit has added a
        // second score.
        Assert.Equal(2, GameControl.control.highscores.Count);
    }

    static string ToThePuzzle()
    {
        Maze.Land();
        var screen = Maze.WalkTo((15, 9));
        Assert.Contains("pirate: " + Text("castle1"), screen);
        Assert.True(Shown("king"));
        Assert.Contains("king: " + Text("castle2"), Game.Command("click next"));
        Assert.Contains("pirate: " + Text("castle3"), Game.Command("click next"));
        return Game.Command("click next");
    }

    /// <summary>
    /// Gives the turns still needed for the gear at index gear among the TileClick holders, with
    /// 135 degrees as the solution angle and each turn adding 90. A gear at 45 needs (135 - 45 +
    /// 360) % 360 / 90 = 1 turn; one at 225 needs 270 / 90 = 3.
    /// </summary>
    static int TurnsToSolve(int gear) => (int)((135 - Engine.Objects.Where(g => g.GetComponent<TileClick>() != null).ElementAt(gear).transform.localEulerAngles.z + 360) % 360 / 90);

    static void Solve(int gears, int skip = -1)
    {
        // Every gear is turned to its solution except the one at index skip, which keeps its
        // angle; the default of -1 skips none.
        for (int i = 0; i < gears; i++)
            for (int turns = i == skip ? 0 : TurnsToSolve(i); turns > 0; turns--) Game.Command("gear " + (i + 1));
    }

    [Fact]
    public void CastleDialogueLeadsToTheGearCipher()
    {
        var screen = ToThePuzzle();
        var gears = screen.Split('\n').Where(l => l.StartsWith("gear ")).ToArray();
        // Each gear shows two characters in brackets, so the cipher text splits into Length / 2
        // gears that read it in order.
        Assert.Equal(Text("puzzle1").Length / 2, gears.Length);
        Assert.Equal(Text("puzzle1"), string.Concat(gears.Select(g => g.Substring(g.IndexOf('[') + 1, 2))));
        Assert.Contains("buttons: check", screen);
    }

    [Fact]
    public void GearsAtTheSolutionAngleShowNextAndCheckSaysCorrect()
    {
        ToThePuzzle();
        int gears = Engine.Objects.Count(g => g.GetComponent<TileClick>() != null);
        // The first gear not yet at its solution is chosen, so leaving it unturned keeps the
        // puzzle wrong.
        int off = Enumerable.Range(0, gears).First(i => TurnsToSolve(i) > 0);
        Solve(gears, off);
        var screen = Game.Command("click check");
        Assert.Contains("validtext: Incorrect solution", screen);
        Assert.DoesNotContain("wordpuzzlenext", screen);

        for (int turns = TurnsToSolve(off); turns > 0; turns--) screen = Game.Command("gear " + (off + 1));
        Assert.Contains("sounds: gearclick", screen);
        Assert.Contains("wordpuzzlenext", screen);
        Assert.Contains("validtext: Correct solution", Game.Command("click check"));
    }

    [Fact]
    public void NextKillsTheKingAndTheReturnTripStartsWithTheMinesHidden()
    {
        ToThePuzzle();
        Solve(Engine.Objects.Count(g => g.GetComponent<TileClick>() != null));
        var screen = Game.Command("click wordpuzzlenext");
        Assert.True(Shown("deathking"));
        Assert.False(Shown("king"));
        Assert.Contains("narrator: " + Text("castle4"), screen);
        Assert.Contains("sounds: powerloss", screen);
        Assert.Contains("king: " + Text("castle5"), Game.Command("click next"));
        Assert.Contains("narrator: " + Text("narrative2k"), Game.Command("click next"));
        screen = Game.Command("click next");
        // The second screen line is the buttons row, which is empty on the return trip.
        Assert.Equal("buttons: ", screen.Split('\n')[1]);
        Assert.DoesNotContain("*", screen);
        Assert.All(Maze.Mines, m => Assert.False(m.GetComponent<Renderer>().enabled));
        // The return trip starts at x 6.0, which is column 14 on Maze's grid (-5.2 + 0.8 * 14 =
        // 6.0).
        Assert.Equal(6.0f, Maze.Pirate.transform.position.x, 3);
    }

    [Fact]
    public void StartPointLeadsThroughTheEndingToTheScore()
    {
        ToThePuzzle();
        Solve(Engine.Objects.Count(g => g.GetComponent<TileClick>() != null));
        Game.Command("click wordpuzzlenext");
        for (int i = 0; i < 3; i++) Game.Command("click next");
        // Cell (-1, 0) lies left of column 0, and Route enters it only as the target; reaching it
        // triggers the ending.
        var screen = Maze.WalkTo((-1, 0));
        Assert.Contains("narrator: " + Text("narrative6k"), screen);
        Assert.Contains("pirate: " + Text("piratefin1"), Game.Command("click next"));
        Assert.Contains("pirate: " + Text("piratefin2"), Game.Command("click next"));
        Assert.Contains("narrator: " + Text("narrative7k"), Game.Command("click next"));
        Assert.Contains("narrator: " + Text("narrative8k"), Game.Command("click next"));
        Game.Command("click next");
        Assert.True(Shown("lastcastle"));
        Assert.False(Shown("seaclip"));
        screen = Game.Command("wait 2");
        Assert.Contains("ending: " + Text("narrative9k"), screen);
        Assert.Contains("sounds: englishparrot", screen);

        float seconds = GameControl.control.timepass;
        // This counts from the current timepass to the game-over screen in 0.02 s frames, so the
        // score is 1,000,000 minus whole seconds, and 73.5 s would give 999927.
        while (!Shown("gameoverscreen")) { Engine.Frame(0.02f); seconds += 0.02f; }
        Assert.Contains("score: " + (1000000 - (int)seconds), Game.Show());
    }

    [Fact]
    public void ScoresAreKeptAndACorruptFileIsIgnored()
    {
        Fresh.Profile();
        Game.Start();
        GameControl.control.timepass = 12.5f;
        GameControl.control.gameovercalculation();
        Game.Start();
        // 12.5 seconds give 1000000 - 12 = 999988, and the second Game.Start reads that score back
        // from the profile folder.
        Assert.Equal(new[] { 999988 }, GameControl.control.highscores);

        // A gameInfo.dat that is not valid JSON leads to an empty score list on the next start,
        // not an exception.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "gameInfo.dat"), "{ not json");
        Game.Start();
        Assert.Empty(GameControl.control.highscores);
    }
}
