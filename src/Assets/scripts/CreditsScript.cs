using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI; //This gives us access to UI elements

public class CreditsScript : MonoBehaviour
{

	private LocalizationManager locman;

	public Text authors;
	public Text blurb;

	// Use this for initialization
	void Start()
	{
		// FindObjectOfType returns null when no LocalizationManager is loaded, and the two lookups
		// below would then throw.
		locman = FindObjectOfType<LocalizationManager>();

		authors.text = locman.GetLocalizedValue("creditstext2");
		blurb.text = locman.GetLocalizedValue("creditstext1");
	}

	// Update is called once per frame; on detecting player input, load the intro scene
	void Update()
	{
		// Input.anyKey is true while any key or mouse button is held, so the load fires on the
		// first such frame.
		if (Input.anyKey) SceneManager.LoadScene("IntroScene");
	}
}
