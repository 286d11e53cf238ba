/*
 * Keeps one game controller alive across scene loads. It times play in build index 1, turns the
 * elapsed time into a score, and stores the sorted score list as JSON in the persistent data
 * folder. Other scripts reach it through the static control field: MineLayer registers its mines
 * here, and MenuScript calls the game over, restart and word level methods. In turn, this class
 * finds the tagged wordsetter and menus objects to check the gear puzzle and open panels. Load
 * runs in Awake, so saved scores are in place before any Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;


/// <summary>
/// Wrapper for JsonUtility, which serializes an object with fields rather than a bare list at top
/// level.
/// </summary>
[System.Serializable]
class PlayerData
{
    public List<int> highscores = new List<int>(); 
}

public class GameControl : MonoBehaviour
{
    public static GameControl control;
    public bool visionactive, mazelevel;
    public List<int> highscores = new List<int>();
    public GameObject finishpoint;
    public float timepass = 0;
    public int score;
    public List<GameObject> mines = new List<GameObject>();
    public GameObject startpoint;
    public GameObject player;
    public GameObject wordsetter;
    public GameObject menus;


    /// <summary>
    /// The first instance becomes the shared one and survives scene loads; any later copy is
    /// destroyed, so a reloaded scene does not leave a second controller.
    /// </summary>
    private void Awake()
    {
        if (control==null)
        {
            DontDestroyOnLoad(this.gameObject);
            control = this;

        }
        else if (control!=this)
        {
            Destroy(this.gameObject);
        }

        Load();

    }

    // Start is called before the first frame update
    void Start()
    {
       

        if (SceneManager.GetActiveScene().buildIndex == 1) {

            wordsetter = GameObject.FindGameObjectWithTag("wordsetter");
            menus = GameObject.FindGameObjectWithTag("menus");

            // The build index 1 scene lowers the shared music to a tenth of full volume; every
            // other scene puts it back to 1.
            soundobject.soundob.GetComponent<AudioSource>().volume = 0.1f;
            visionactive = true;
            // Hides the renderer of every mine registered so far, so the field is invisible; mines
            // already destroyed compare equal to null in Unity and are skipped.
            checkmines();

          
        }
        else
        {
            soundobject.soundob.GetComponent<AudioSource>().volume = 1;
            mazelevel = false;
        }
    }



    // Update is called once per frame
    void Update()
    {
        if (mazelevel)
        {
           
        }
        if (SceneManager.GetActiveScene().buildIndex == 1) {
            timepass += Time.deltaTime;

        }
    }


    public void gameovercalculation()
    {
        
        // Faster runs score higher: 125.7 seconds truncates to 125 and gives 999875.
        score = 1000000 - (int)timepass;
        highscores.Add(score);
        // Sorts ascending, so the best score ends up last in the list.
        highscores.Sort();
        Save();
        // The score is saved before the timer is cleared, so the next run counts from zero.
        timepass = 0;
    }
    public void restart()
    {

        timepass = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }

    public void tryagain()
    {
        if (menus==null)
        {
            menus = GameObject.FindGameObjectWithTag("menus");
        }
        menus.GetComponent<MenuScript>().Closeallmenus();
    }

    public void checkwords()
    {
        wordsetter = GameObject.FindGameObjectWithTag("wordsetter");
        if (wordsetter.GetComponent<GenerateGears>().isSolutionValid()==true)
        {
            if (menus == null)
            {
                menus = GameObject.FindGameObjectWithTag("menus");
            }
            menus.GetComponent<MenuScript>().wpnext();
        }
    }

    public void wordlevelset()
    {
        wordsetter = GameObject.FindGameObjectWithTag("wordsetter");
        wordsetter.GetComponent<GenerateGears>().settingmesage();
    }

    public void exitmaze()
    {
        mazelevel = false;
    }

    public void checkmines()
    {
        for (int i = 0; i < mines.Count; i++)
        {
            if (mines[i] != null)
            {
                mines[i].GetComponent<Renderer>().enabled = false;
            }
        }
    }


    public void Save()
    {
        PlayerData data = new PlayerData();

        data.highscores = highscores;


        // Overwrites the file with the whole list on every save.
        File.WriteAllText(Application.persistentDataPath + "/gameInfo.dat", JsonUtility.ToJson(data));

    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/gameInfo.dat"))
        {
            PlayerData data = null;
            // Malformed JSON is caught and ignored, leaving the current list unchanged.
            try
            {
                data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/gameInfo.dat"));
            }
            catch (System.ArgumentException)
            {
            }


            if (data != null && data.highscores != null)
            {
                highscores = data.highscores;
            }
        }

    }
    
}
