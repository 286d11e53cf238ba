/*
 * Turns a clicked tile a quarter turn while keeping its letters upright, plays the tile sound,
 * then asks the shared GameControl to check the words.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TileClick : MonoBehaviour
{
    public Text[] letters;

    //tile audioconsor
    public AudioSource thisaudiosour;



    void Start()
    {
        // Gathered once, so Text children added later are not counter-rotated.
        letters = GetComponentsInChildren<Text>();

       thisaudiosour = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClick()
    {
        StartCoroutine("Spin");
        thisaudiosour.Play();
    }
    
    //this method type is IEUnmerator, after that asnkyronus mehtod using
   IEnumerator Spin()

   {
       // 45 steps of 2 degrees give 90 degrees, with at least 0.01 s between steps.
       for (int rotatetime = 0; rotatetime < 45; rotatetime++)
       {
            transform.Rotate(0, 0, 2);


            foreach (Text text in letters)
           {
               text.transform.Rotate(0, 0, -2);

           }

            yield return new WaitForSeconds(0.01f);
       }



        // Runs only after the full turn has finished.
        GameControl.control.checkwords();
       

    }

}
