using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class firstmenumanager : MonoBehaviour
{
    public Text playtext;


    // Start is called before the first frame update
    void Start()
    {
        // Needs locman set by an earlier Awake, so a LocalizationManager must be in this scene or
        // carried over from a previous one.
        playtext.text = LocalizationManager.locman.GetLocalizedValue("play");
    }


    public void letsplay() 
    {
        SceneManager.LoadScene("narrative");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
