/*
 * Checks how LocalizationManager picks its language. On a fresh profile the system language, read
 * from LANG, sets the default. A language chosen with switchspanish comes back at the next start.
 * Unknown keys give a fixed message, and the three resource files list the same keys in the same
 * order.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LocalizationTests
{
    [Fact]
    public void SystemLanguageSetsTheDefault()
    {
        Fresh.Profile("tr_TR.UTF-8");
        var locman = Fresh.NewStart();
        Assert.Equal("Oyna", locman.GetLocalizedValue("play"));
        Assert.Equal(1, locman.whichlanguage);
    }

    [Fact]
    public void ChosenLanguageIsBackAtTheNextStart()
    {
        Fresh.Profile();
        Fresh.NewStart().switchspanish();
        Assert.Equal("Jugar", Fresh.NewStart().GetLocalizedValue("play"));
    }

    [Fact]
    public void UnknownKeyIsNotFound()
    {
        Fresh.Profile();
        Assert.Equal("Localized text not found", Fresh.NewStart().GetLocalizedValue("no such key"));
    }

    [Fact]
    public void LoadLocalizedTextReadsTheSystemLanguageByPlatform()
    {
        Fresh.Profile("tr_TR.UTF-8");
        var locman = Fresh.NewStart();
        Application.platform = RuntimePlatform.Android;
        locman.LoadLocalizedText();
        Assert.Equal("Oyna", locman.GetLocalizedValue("play"));

        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Application.platform = RuntimePlatform.WindowsEditor;
        locman.LoadLocalizedText();
        Assert.Equal("Play", locman.GetLocalizedValue("play"));

        // On LinuxPlayer the reload finds no text even for a known key, so loading depends on the
        // platform and not only on the language.
        Application.platform = RuntimePlatform.LinuxPlayer;
        locman.LoadLocalizedText();
        Assert.Equal("Localized text not found", locman.GetLocalizedValue("play"));
    }

    [Fact]
    public void TheThreeLanguagesHoldTheSameKeys()
    {
        // The files are read directly rather than through LocalizationManager, so the result does
        // not depend on the profile's language.
        string[] Keys(string language) => JsonUtility.FromJson<LocalizationData>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", language + ".json"))).items.Select(i => i.key).ToArray();
        Assert.Equal(Keys("english"), Keys("turkish"));
        Assert.Equal(Keys("english"), Keys("spanish"));
    }
}
