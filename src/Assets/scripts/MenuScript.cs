/*
 * Drives the story panels of the game scene. There is an opening dialogue on the first panel, then
 * a castle dialogue that hands off to the gear word puzzle and back, and finally a timed ending
 * that plays a parrot clip and shows the score. Two counters hold progress: firstcounter for the
 * first panel and speechcounter for the castle. Each handler reads its counter, shows one pirate,
 * parrot, king or narrator panel with localized text, then advances it. Game over, restart and
 * puzzle setup go through GameControl.control; only restarter moves a counter backwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    //All Panels and Gameoverscreen
    public GameObject gameoverscreen;
    public GameObject castlepanel;
    public GameObject castlestuff;
    public GameObject firstpanel;
    public GameObject lastpanel;

    //Castle Speechs
  
    public int midpointspeech, lastspeech;
 
    public Text scoretext;

    /// <summary>
    /// Localization keys for the castle dialogue, indexed by speechcounter.
    /// </summary>
    public List<string> speechs = new List<string>();

    public GameObject piratesspeechpanel;
    public GameObject kingsspeechpanel;



    public Text piratesspeechtext;
    public Text kingsspeechtext;

    /// <summary>
    /// Current castle step. midpointspeech, the literal 4 and lastspeech mark the steps that open
    /// the puzzle, play the power loss clip and end the castle.
    /// </summary>
    public int speechcounter;


    //Castle Message panel
    public GameObject messagepanel;
    public Text messagetext; 

    //To WordPuzzle
    public GameObject wordpuzzlepanel;
    public GameObject wordpuzzlebackground;


    public GameObject player;



  
  
    //First Page Puzzle Panel Speechs
    public GameObject fpiratesspeechpanel, fparrotssspeechpanel;
    public Text fpiratesspeechtext, fparrotsspeechtext;

    //First Page Puzzle Message
    public GameObject fmessagepanel;
    public Text fmessagetext;






    //LastScene

    public GameObject lastcastle;
    public Text lasttext;
    /// <summary>
    /// First panel step: 0 to 2 is the opening, 3 hands over to the mine level, 4 to 8 is the
    /// ending dialogue, and anything higher starts the final sequence.
    /// </summary>
    public int firstcounter;
    public GameObject wordpuzzlenext;



    public GameObject king, deathking;

    //Sounds


    public AudioSource lastaudio;

    public AudioClip turkishparrot;
    public AudioClip englishparrot;
    public AudioClip powerloss;

     public GameObject seaclip;



    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
       // Uses the AudioSource on this object, replacing whatever was assigned in the Inspector.
       lastaudio= GetComponent<AudioSource>();
        player = GameObject.FindGameObjectWithTag("Player");
       // Starts from a known state: every panel hidden, then the first panel showing its first
       // line.
       Closeallmenus();
       firstpanel.SetActive(true);
       firstspeech();
   }




// Update is called once per frame
void Update()
    {
        
    }

    /// <summary>
    /// Hides these five panels only; castlestuff, the puzzle panel and the speech panels keep their
    /// state, so callers hide those themselves.
    /// </summary>
    public void Closeallmenus()
    {
       
      gameoverscreen.SetActive(false);
        castlepanel.SetActive(false);
        lastpanel.SetActive(false);
        wordpuzzlebackground.SetActive(false);
        firstpanel.SetActive(false);

    }

    public void GameOvermethod()
    {
        
        

            gameoverscreen.SetActive(true);

        // The score is recorded and saved before the text is set; this screen shows the localized
        // game over line, not the number.
        GameControl.control.gameovercalculation();
        scoretext.text = LocalizationManager.locman.GetLocalizedValue("gameover");


    }

    public void resetfunc()
    {
       
        

            GameControl.control.restart();
        
    }

    public void castlescene()
    {
        Debug.Log("castlepanelandstuff " + castlepanel + " " + castlestuff);
        castlepanel.SetActive(true);
        castlestuff.SetActive(true);
        // Shows the next castle line immediately, so opening the castle uses up one speech step.
        speaker();
    }

    //First player label speechs
    public void lastscene()
    {
        // Reopens the first panel and continues from the stored counter, which is 4 once the
        // opening has run.
        firstpanel.SetActive(true);
        firstspeech();
    }

    //word puzzle level start
    public void wordpuzzlescene()
    {
        castlepanel.SetActive(false);
        castlestuff.SetActive(false);
        wordpuzzlepanel.SetActive(true);
        wordpuzzlebackground.SetActive(true);
        // GameControl finds the tagged wordsetter and lays out the gears for a random message.
        GameControl.control.wordlevelset();
    }





    //switch to the castle scene finished puzzle
    public void puzzledone()
    {
        wordpuzzlepanel.SetActive(false);
        wordpuzzlebackground.SetActive(false);

        // Swaps the king for the defeated one, then resumes the castle dialogue at the step after
        // the puzzle.
        king.SetActive(false);
        deathking.SetActive(true);
       

        castlepanel.SetActive(true);
        castlestuff.SetActive(true);

        speaker();
    }


    //Button for finish the Word game puzzle
    public void wpnext()
    {
        // Reveals the button that leads out of the puzzle; GameControl.checkwords calls this when
        // every gear is valid.
        wordpuzzlenext.SetActive(true);

    }

    //speechs in the castle scene
    public void speaker()
    {
       
        // Branch order matters. midpointspeech and 4 are tested before lastspeech and before the
        // even/odd rule, so a counter matching several takes the first. At the midpoint no line is
        // shown: the counter advances and puzzledone later calls back in.
        if (speechcounter==midpointspeech)
        {
            
            wordpuzzlescene();
            speechcounter++;
        }
        else if (speechcounter==4)
        {
            // Step 4 shows its line on the narrator panel and plays the power loss clip.
            messagepanel.SetActive(true);
            kingsspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(false);
          
            messagetext.text = LocalizationManager.locman.GetLocalizedValue(speechs[speechcounter]);
            speechcounter++;
            lastaudio.clip = powerloss;
            lastaudio.Play() ;

        }
        else if (speechcounter==lastspeech)
        {
            // The counter is not advanced here, so further calls repeat this branch; it closes the
            // castle and calls SetReturn on the player component.
            Closeallmenus();
            castlestuff.SetActive(false);
            player.GetComponent<player>().SetReturn();
        }
        else if (speechcounter == lastspeech-1)
        {
            messagepanel.SetActive(true);
            kingsspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(false);

            // The step before last shows the fixed key narrative2k instead of its speechs entry.
            messagetext.text = LocalizationManager.locman.GetLocalizedValue("narrative2k");
            speechcounter++;
        }

        else if (speechcounter % 2 == 0)
        {
            // Remaining steps alternate by parity: even indexes go to the pirate and odd ones to
            // the king. For example, counter 6 shows speechs[6] on the pirate panel if no earlier
            // branch matched.
            messagepanel.SetActive(false);
            kingsspeechpanel.SetActive(false);
            piratesspeechpanel.SetActive(true);
            piratesspeechtext.text = LocalizationManager.locman.GetLocalizedValue(speechs[speechcounter]);
            speechcounter++;
        }

        else
        {
            messagepanel.SetActive(false);
            kingsspeechpanel.SetActive(true);
            piratesspeechpanel.SetActive(false);
            kingsspeechtext.text = LocalizationManager.locman.GetLocalizedValue(speechs[speechcounter]);
            speechcounter++;
        }

    
           
    }

    //speechs in the first puzzle scene
    public void firstspeech()
    {
        // Each call shows exactly one step and then advances firstcounter, so the order of panel
        // clicks follows the counter values.
        if(firstcounter == 0)
        {
            fmessagepanel.SetActive(true);
           
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(false);
            fmessagetext.text = LocalizationManager.locman.GetLocalizedValue("landn1");
            firstcounter++;

        }

        else if (firstcounter == 1)
        {
          fmessagepanel.SetActive(false);
         
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(true);
          
            fpiratesspeechtext.text = LocalizationManager.locman.GetLocalizedValue("landpirate1");
            firstcounter++;

        }
        else if (firstcounter == 2)
        {
            fmessagepanel.SetActive(false);
       
            fparrotssspeechpanel.SetActive(true);
            fpiratesspeechpanel.SetActive(false);
            fparrotsspeechtext.text = LocalizationManager.locman.GetLocalizedValue("landr1");
            firstcounter++;

        }
        else if (firstcounter == 3)
        {
            // Step 3 shows no text: it closes the panel and sets minelevel on the player, handing
            // play to the mine level.
            firstcounter++;
            firstpanel.SetActive(false);
            player = GameObject.FindGameObjectWithTag("Player");
            player.GetComponent<player>().minelevel = true;
           

        }
        else if (firstcounter == 4)
        {
            fmessagepanel.SetActive(true);
         
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(false);
            fmessagetext.text = LocalizationManager.locman.GetLocalizedValue("narrative6k");
            firstcounter++;

        }
        else if (firstcounter == 5)
        {
            fmessagepanel.SetActive(false);
          
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(true);
         
            fpiratesspeechtext.text = LocalizationManager.locman.GetLocalizedValue("piratefin1");
            firstcounter++;

        }
        else if (firstcounter == 6)
        {
            fmessagepanel.SetActive(false);
          
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(true);
            fpiratesspeechtext.text = LocalizationManager.locman.GetLocalizedValue("piratefin2");
            firstcounter++;

        }
        else if (firstcounter == 7)
        {
            fmessagepanel.SetActive(true);
            
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(false);
            fmessagetext.text = LocalizationManager.locman.GetLocalizedValue("narrative7k");
            firstcounter++;

        }
        else if (firstcounter==8)
        {
            fmessagepanel.SetActive(true);
           
            fparrotssspeechpanel.SetActive(false);
            fpiratesspeechpanel.SetActive(false);
            fmessagetext.text = LocalizationManager.locman.GetLocalizedValue("narrative8k");
            firstcounter++;
        }
        else
        {
            // Past step 8, the panels close and the timed ending coroutine starts.
            Closeallmenus();
            StartCoroutine(lastsceene());
           //last scene
        }
    }



    IEnumerator lastsceene()
    {
      
        // Hides the sea object and shows the castle, then waits two seconds before the final text.
        seaclip.SetActive(false);

        lastcastle.SetActive(true);
        yield return new WaitForSeconds(2);
        lastpanel.SetActive(true);

       
       
        lasttext.text = LocalizationManager.locman.GetLocalizedValue("narrative9k");

        // whichlanguage 1 plays the Turkish clip and 0 the English one; any other value plays no
        // clip.
        if (LocalizationManager.locman.whichlanguage == 1)
        {
            lastaudio.clip = turkishparrot;
            lastaudio.Play();
        }
        if (LocalizationManager.locman.whichlanguage == 0)
        {
            lastaudio.clip = englishparrot;
            lastaudio.Play();
        }


     
        // After two more seconds the score is computed and saved, and this screen shows the number
        // itself.
        yield return new WaitForSeconds(2);
       
        gameoverscreen.SetActive(true);
        GameControl.control.gameovercalculation();
         scoretext.text = "" + GameControl.control.score;
    }

    //Reset game button for final level
    IEnumerator restarter()
    {
        // Waits 0.2 seconds, then replays the first panel dialogue from step 0.
        yield return new WaitForSeconds(0.2f);
        Closeallmenus();
        firstpanel.SetActive(true);
        firstcounter = 0;
        firstspeech();
       
    }






}
