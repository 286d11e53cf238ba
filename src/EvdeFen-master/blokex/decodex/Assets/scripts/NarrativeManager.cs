/*
 * Steps through a scripted dialogue one line per call. speaker() reads narrativecount and picks
 * which of four panels (message, pirate, old man, parrot) shows that entry. It fills that panel's
 * text with the localized value of narrativelist at that index, then advances the counter. Once
 * the counter passes the scripted indices, the next call loads the maze scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NarrativeManager : MonoBehaviour
{
    //panels
    public GameObject piratesspeechpanel;
    public GameObject oldmanspeechpanel;
    public Text piratesspeechtext;
    public Text oldmanspeechtext;
    public GameObject parrtorspeechpanel;
    public GameObject messagepanel;
    public Text parrotspeechtext;
    public Text messagetext;

    /// <summary>
    /// Entries are localization keys, not display text. speaker() indexes 0 to 21 directly, so the
    /// list needs at least 22 entries or those calls throw.
    /// </summary>
    public List<string> narrativelist = new List<string>();
    public GameObject oldman;

    /// <summary>
    /// Index of the next narrative line. It only grows, one step per speaker() call, so it also
    /// decides which panel and side effect come next.
    /// </summary>
    public int narrativecount;

    //narrative audiosource
    public AudioSource narrativeaudio;

	// Use this for initialization
	void Start ()
    {
        // Replaces any AudioSource assigned in the Inspector with the one on this object. It is
        // played only when the line at index 19 is shown.
        narrativeaudio = GetComponent<AudioSource>();

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Each call shows exactly one panel and hides the other three, so only the current speaker is
    /// visible. The index sets don't overlap. For example, a count of 5 goes to the parrot branch,
    /// shows narrativelist[5] there and leaves the count at 6, which the next call sends to the
    /// message panel.
    /// </summary>
    public void speaker()
    {
        //message panel show
        if(narrativecount == 0 || narrativecount == 1 || narrativecount == 6 || narrativecount == 18 || narrativecount == 21)
        {
            messagepanel.SetActive(true);
            parrtorspeechpanel.SetActive(false);
            oldmanspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(false);

            messagetext.text = LocalizationManager.locman.GetLocalizedValue(narrativelist[narrativecount]);
            narrativecount++;

        }
        //Pirate speech panel Show
        else if (narrativecount == 2 || narrativecount == 3 || narrativecount == 4 || narrativecount == 9 || narrativecount == 12 || narrativecount == 19)
        {
            if(narrativecount == 19)
            {
                narrativeaudio.Play();
            }

            messagepanel.SetActive(false);
            parrtorspeechpanel.SetActive(false);
            oldmanspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(true);

            piratesspeechtext.text = LocalizationManager.locman.GetLocalizedValue(narrativelist[narrativecount]);
            narrativecount++;
        }
        //old man speech panel show
        else if(narrativecount == 7 || narrativecount == 8 || narrativecount == 10 || narrativecount == 11 || (narrativecount >= 13 && narrativecount <= 17))
        {
            if(narrativecount == 7)
            {
                // The old man object is switched on the first time he speaks and is not hidden
                // again here.
                oldman.SetActive(true);
            }

            messagepanel.SetActive(false);
            parrtorspeechpanel.SetActive(false);
            oldmanspeechpanel.SetActive(true);
            piratesspeechpanel.SetActive(false);

            oldmanspeechtext.text = LocalizationManager.locman.GetLocalizedValue(narrativelist[narrativecount]);
            narrativecount++;
        }
        //parrot speech panel show
        else if(narrativecount == 5 || narrativecount == 20)
        {
            messagepanel.SetActive(false);
            parrtorspeechpanel.SetActive(true);
            oldmanspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(false);

            parrotspeechtext.text = LocalizationManager.locman.GetLocalizedValue(narrativelist[narrativecount]);
            narrativecount++;
        }
        else
        {
            // Reached for 22 and above (after index 21 has been shown) or for a negative count.
            // The count is still advanced before the scene load.
            narrativecount++;
            UnityEngine.SceneManagement.SceneManager.LoadScene("mazelevel");
        }


    }



}
