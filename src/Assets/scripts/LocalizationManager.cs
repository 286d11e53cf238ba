/*
 * Loads key/value text tables from JSON files in Resources into a dictionary and answers lookups
 * by key, returning a fixed placeholder for unknown keys. Awake builds the table in layers, each
 * later choice replacing the earlier one: English first, then the system language if it is
 * English, Turkish or Spanish, then any language saved in PlayerPrefs. Every switch stores its
 * name in PlayerPrefs, so the last choice is restored on the next launch. The English and Turkish
 * switches also set whichlanguage, which MenuScript reads to pick a voice clip. Other scripts use
 * the static locman field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class LocalizationItem {
    public string key;
    public string value;
}

[System.Serializable]
public class LocalizationData {
    public LocalizationItem[] items;
}

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager locman;

    /// <summary>
    /// Set true by either loading path and exposed through GetIsReady.
    /// </summary>
    private bool isReady = false;
    private string missingTextString = "Localized text not found";
    private Dictionary<string, string> localizedText;
    public int whichlanguage;

    private void Awake()
    {
        if (locman == null)
        {
            locman = this;
        }
        else if (locman != this)
        {
            Destroy(this.gameObject);
        }





        // The saved choice must be read before any switch runs, because every switch, including
        // the unconditional English one below, overwrites the stored value.
        string language = PlayerPrefs.GetString("language");
        // Ensures a table is loaded even for system languages that match no branch below.
        switchenglish();
        if (Application.systemLanguage == SystemLanguage.English)     //default language from the system language
        {
            switchenglish();
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            switchturkish();
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            switchspanish();
        }

        // PlayerPrefs returns an empty string when nothing is saved, so on a first launch none of
        // these match and the system language choice stands.
        if (language == "spanish")
        {
            switchspanish();
        }
        if (language == "english")
        {
            switchenglish();
        }
        if (language == "turkish")
        {
            switchturkish();
        }




        // Keeps the manager across scene loads so the loaded table stays available.
        DontDestroyOnLoad(this.gameObject);
    }


    public void switchLanguage(string lang)
    {
        // Resources.Load takes the asset name without extension, so "english" finds the english
        // JSON text asset.
        var loadedData = Resources.Load(lang) as TextAsset;
        Debug.Assert(loadedData != null);
        
        string dataAsJson = loadedData.ToString();
        // A new dictionary replaces the previous table instead of merging with it.
        localizedText = new Dictionary<string, string>();
        LocalizationData loadedDataAsText = JsonUtility.FromJson<LocalizationData>(dataAsJson);

        for (int i = 0; i < loadedDataAsText.items.Length; i++)
        {
            Debug.Log(loadedDataAsText.items[i].key + " " + loadedDataAsText.items[i].value);
            // Entries without a key are skipped; a repeated key makes Dictionary.Add throw.
            if (loadedDataAsText.items[i].key != null)
            {
                localizedText.Add(loadedDataAsText.items[i].key, loadedDataAsText.items[i].value);
            }
        }
        isReady = true;
        PlayerPrefs.SetString("language", lang);
   
    }


    /// <summary>
    /// Leaves whichlanguage at its previous value; only the English (0) and Turkish (1) switches
    /// set it.
    /// </summary>
    public void switchspanish()
    {
        switchLanguage("spanish");
    }
    public void switchturkish()
    {
        switchLanguage("turkish");
        whichlanguage = 1;
    }
    public void switchenglish()
    {
        switchLanguage("english");
        whichlanguage = 0;
    }







    /// <summary>
    /// A separate loader driven only by the system language, with English as the fallback. It fills
    /// the same dictionary but does not write PlayerPrefs or whichlanguage.
    /// </summary>
    public void LoadLocalizedText()
    {
        string fileName;

        if (Application.systemLanguage == SystemLanguage.English)
        {
            fileName = "english.json";
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            fileName = "turkish.json";
        }
        else
        {
            fileName = "english.json";
        }



        localizedText = new Dictionary<string, string>();
        string filePath;
        // In the Windows editor the table is read from StreamingAssets, and on Android it comes
        // from Resources. Other platforms only get a path, and no entries are loaded.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            filePath = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
        }


        else if (Application.platform == RuntimePlatform.Android)
        {
            if (Application.systemLanguage == SystemLanguage.English)
            {
                var loadedData = Resources.Load("english") as TextAsset;
                string dataAsJson = loadedData.ToString();
                LocalizationData loadedDataAsText = JsonUtility.FromJson<LocalizationData>(dataAsJson);

                for (int i = 0; i < loadedDataAsText.items.Length; i++)
                {
                    localizedText.Add(loadedDataAsText.items[i].key, loadedDataAsText.items[i].value);
                }
            }
            else if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                var loadedData = Resources.Load("turkish") as TextAsset;
                string dataAsJson = loadedData.ToString();
                LocalizationData loadedDataAsText = JsonUtility.FromJson<LocalizationData>(dataAsJson);

                for (int i = 0; i < loadedDataAsText.items.Length; i++)
                {
                    localizedText.Add(loadedDataAsText.items[i].key, loadedDataAsText.items[i].value);
                }
            }
            else
            {
                var loadedData = Resources.Load("english") as TextAsset;
                string dataAsJson = loadedData.ToString();
                LocalizationData loadedDataAsText = JsonUtility.FromJson<LocalizationData>(dataAsJson);

                for (int i = 0; i < loadedDataAsText.items.Length; i++)
                {
                    localizedText.Add(loadedDataAsText.items[i].key, loadedDataAsText.items[i].value);
                }
            }

            filePath = System.IO.Path.Combine("jar:file://" + Application.dataPath + "!assets/", fileName);

        }
        else
        {
            filePath = Application.dataPath + "/Raw";
        }


       
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
             
            // If the file is missing, an error is logged and the dictionary stays empty, so every
            // lookup returns the placeholder.
            if (System.IO.File.Exists(filePath))
            {
                string dataAsJson = System.IO.File.ReadAllText(filePath);
                LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);

                for (int i = 0; i < loadedData.items.Length; i++)
                {
                    localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
                }

                Debug.Log("Data loaded, dictionary contains: " + localizedText.Count + " entries");
            }
            else
            {
                Debug.LogError("Cannot find file!");
            }
        }
        else
        {

        }
        isReady = true;
    }

    public string GetLocalizedValue(string key)
    {
        Debug.Log(key);
        // An unknown key yields the placeholder text rather than an exception, so a missing entry
        // shows up on screen.
        string result = missingTextString;
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }
     
       
     
        return result;

    }

    public bool GetIsReady()
    {
        return isReady;
    }

   
}
