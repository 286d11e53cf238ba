/*
 * Drives the pirate through the mine maze with the arrow keys and reports outcomes to the
 * MenuScript on the object tagged menus. Movement happens only while minelevel is true, which
 * SetReturn sets. Touching a mine calls the game-over method. Reaching the finish or start trigger
 * leads to the castle or last scene depending on returnofpriate, and switches movement off first.
 */
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour {

    public bool minelevel;
    public bool returnofpriate;
    public float playerSpeed;
    public GameObject finishpoint;
    public GameObject startpoint;

    public GameObject firstspawn;
    public GameObject lastspawn;

    Animator pirateanimation;

    public GameObject menus;

    private Rigidbody2D piratesbody;

    //player audiosource
    public AudioSource playeraudiosour;

    // Use this for initialization
    void Start ()
    {
        pirateanimation = gameObject.GetComponent<Animator>();
        piratesbody = gameObject.GetComponent<Rigidbody2D>();

        // Looked up by tag on each Start, replacing any Inspector value. Every game-over and
        // scene-change call below goes through it.
        menus = GameObject.FindGameObjectWithTag("menus");

        playeraudiosour = GetComponent<AudioSource>();


        minelevel = false;
        returnofpriate = false;

        gameObject.transform.position = firstspawn.transform.position;
        // The walk animation stays off until an arrow key is held.
        pirateanimation.enabled = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        
        MoveForward();

    }

    //When Collision start
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Solid collisions with mines end the game. The sound plays after the game-over call.
        if(coll.gameObject.tag == "mines")
        {
            menus.GetComponent<MenuScript>().GameOvermethod();
            playeraudiosour.Play();

        }
    }


    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "finishpoint")
        {
            // Only the outward trip ends at the finish point. On the return trip it is ignored.
            if (!returnofpriate)
            {
                minelevel = false;
                menus.GetComponent<MenuScript>().castlescene();
            }
            
        }
        else if(coll.gameObject.tag == "startpoint")
        {
            // The start point matters only on the return trip set up by SetReturn.
            if (returnofpriate)
            {
                minelevel = false;

                menus.GetComponent<MenuScript>().lastscene();
            }
            


        }


        }
   


    public void MoveForward()
    {
        if(minelevel)
        {

            // Each branch faces the sprite one way, then moves it along its local right axis,
            // which after the rotation points that way. For example, up rotates to 90 degrees so
            // local right is world up, and the step is playerSpeed * deltaTime, i.e. playerSpeed
            // units per second. With several keys held, each moves in turn and the last rotation
            // applied remains, so right wins over the others.
            if (Input.GetKey("up"))
            {
                pirateanimation.enabled = true;



                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                transform.Translate(Vector2.right * playerSpeed * Time.deltaTime);



            }
            if (Input.GetKey("down"))
            {
                pirateanimation.enabled = true;


                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                transform.Translate(Vector2.right * playerSpeed * Time.deltaTime);


            }
            if (Input.GetKey("left"))
            {
                pirateanimation.enabled = true;


                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                transform.Translate(Vector2.right * playerSpeed * Time.deltaTime);


            }
            if (Input.GetKey("right"))
            {
                pirateanimation.enabled = true;


                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                transform.Translate(Vector2.right * playerSpeed * Time.deltaTime);

            }
            // Releasing any one arrow stops the animation even if another is still held. The next
            // frame with a held key turns it back on.
            if (Input.GetKeyUp("up") || Input.GetKeyUp("down") || Input.GetKeyUp("left") || Input.GetKeyUp("right"))
            {
                pirateanimation.enabled = false;

            }
        }



    }

    /// <summary>
    /// Starts the return trip. It enables movement, has GameControl check the mines, marks the trip
    /// as returning so only the start point ends it, and moves the pirate to lastspawn.
    /// </summary>
    public void SetReturn()
    {
        minelevel = true;
        GameControl.control.checkmines();
        returnofpriate = true;
        gameObject.transform.position = lastspawn.transform.position;
    }






}
