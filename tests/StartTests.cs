/*
 * Covers the opening of the game. The credits appear, and any key opens the title menu. The story
 * then runs for 22 intro lines, one speaker per line in a fixed order, before the maze loads. The
 * music object survives scene loads. Each test builds a fresh profile and checks the text screens
 * that Game returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    static string Text(string key) => LocalizationManager.locman.GetLocalizedValue(key);

    [Fact]
    public void CreditsThenAnyKeyOpensTheTitleMenu()
    {
        Fresh.Profile();
        Game.Start();
        var credits = Game.Show();
        Assert.Contains("authors: " + Text("creditstext2"), credits);
        Assert.Contains("blurb: " + Text("creditstext1"), credits);
        Assert.DoesNotContain("not found", credits);
        var title = Game.Command("key space");
        Assert.StartsWith("== IntroScene", title);
        Assert.Contains("playtext: Play", title);
    }

    [Fact]
    public void StoryShowsEachLineInItsSpeakersPanelThenTheMaze()
    {
        Fresh.Profile();
        Game.Start();
        Game.Command("key space");
        Game.Command("click play");
        string[] speakers = { "narrator", "pirate", "old man", "parrot" };
        // This gives the speaker of each intro line: intro line n+1 belongs to
        // speakers[speakerOf[n]], so intro8 is the old man's first line, and he stays shown from
        // then on.
        int[] speakerOf = { 0, 0, 1, 1, 1, 3, 0, 2, 2, 1, 2, 2, 1, 2, 2, 2, 2, 2, 0, 1, 3, 0 };
        for (int line = 0; line < 22; line++)
        {
            var screen = Game.Command("click next");
            Assert.Contains(speakers[speakerOf[line]] + ": " + Text("intro" + (line + 1)), screen);
            Assert.Equal(1, screen.Split('\n').Count(l => speakers.Any(s => l.StartsWith(s + ": "))));
            Assert.Equal(line >= 7, Engine.Objects.Any(g => g.name == "oldman"));
            // Thunder sounds only on intro20.
            Assert.Equal(line == 19, screen.Contains("sounds: thunder"));
        }
        Assert.StartsWith("== mazelevel", Game.Command("click next"));
    }

    [Fact]
    public void MusicOutlivesSceneLoads()
    {
        Fresh.Profile();
        Game.Start();
        var music = soundobject.soundob;
        Game.Command("key space");
        Game.Command("click play");
        Assert.Same(music, soundobject.soundob);
        Assert.Single(Engine.Objects, g => g.GetComponent<soundobject>() != null);
        // The music keeps its full volume of 1 after the next scene loads.
        Assert.Equal(1, music.GetComponent<AudioSource>().volume);
    }
}
