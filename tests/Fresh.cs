using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new player profile: no objects, an empty data folder, the given system language.</summary>
static class Fresh
{
    public static void Profile(string lang = "en_US.UTF-8")
    {
        Engine.End();
        Environment.SetEnvironmentVariable("LANG", lang);
        Application.platform = RuntimePlatform.LinuxPlayer;
        // Each call makes a new temp folder, so saved prefs and scores never carry over from an
        // earlier test.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("decodex").FullName;
    }

    /// <summary>Starts the program again with the profile kept, as a new LocalizationManager in scene 0.</summary>
    public static LocalizationManager NewStart()
    {
        // The data folder is left as is, so prefs survive.
        Engine.End();
        return new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
    }
}
