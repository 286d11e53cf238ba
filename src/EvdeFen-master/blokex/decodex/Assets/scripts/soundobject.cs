using UnityEngine;

public class soundobject : MonoBehaviour
{
    public static soundobject soundob;

    // Use this for initialization
    private void Awake()
    {
        // The first instance survives scene loads. Later copies destroy themselves, so only one
        // exists.
        if (soundob == null)
        {
            DontDestroyOnLoad(gameObject);
            soundob = this;
        }
        else if(soundob != this)
        {
            Destroy(gameObject);   
        }

    }



    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
