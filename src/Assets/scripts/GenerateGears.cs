/*
 * Builds a gear word puzzle on a UI canvas. A randomly chosen localized message is cut into letter
 * pairs, and each pair goes on a gear button with two random filler letters. Every gear starts
 * turned by a random number of quarter turns. The gears are kept in a list so isSolutionValid can
 * check that each one has been turned to 135 degrees; GameControl.checkwords and validButton rely
 * on that check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GenerateGears : MonoBehaviour
{
    public Button prefab;
    public Canvas canvas;
    private string message = "THE KING IS AN EVIL WIZARD WHO WILL EAT YOU! RUN! SAVE YOURSELF!";
    private string message2 = "KRAL BiR KEDi! O SiZE YiYECEK! KOŞMAK! KENDiNi KURTAR!";
    private string englishChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ! ";
    private string turkChars = "ABCÇDEFGĞHIiJKLMNOÖPRSŞTUÜVYZ! ";
    public Text validText;

    List<GameObject> gears = new List<GameObject>();

    public List<string> messages = new List<string>();

    // Start is called before the first frame update
    void Start()
    {
    }

   

     

    // Update is called once per frame
    void Update()
    {
        
    }


    public void settingmesage()
    {
       

        Debug.Assert(canvas != null);
        Debug.Assert(prefab != null);

        // Picks a message key at random, since the int overload of Random.Range excludes its upper
        // bound; the English letter set is passed for filler whatever the language.
        int k = Random.Range(0, messages.Count);
        CreateMessageInGears(englishChars, LocalizationManager.locman.GetLocalizedValue(messages[k]), new Vector2(60,-60), Screen.width);

    }
  

    public void CreateMessageInGears(string language, string message, Vector2 start, float endOfScreen)
    {
        float px = start.x, py = start.y;
        // Consumes two characters per gear and places gears 120 units apart. Once x passes the
        // screen width, it wraps to a new row 120 lower. An odd last character gets no gear, so
        // "ABCDE" gives gears AB and CD only.
        while (message.Length > 1)
        {
            CreateGear(new Vector2(px, py), message.Substring(0, 1), message.Substring(1, 1), language);
            message = message.Substring(2);
            px += 120;
            if (px > endOfScreen)
            {
                px = start.x;
                py -= 120;
            }
        }
    }

    public void CreateGear(Vector2 location, string firstLetter, string secondLetter, string language)
    {
        // The spawn position is replaced by the anchored position set after parenting to the
        // canvas.
        var newGear = Instantiate(prefab, new Vector2(60, 60), prefab.transform.rotation);
        newGear.transform.SetParent(canvas.transform);
        newGear.transform.GetComponent<RectTransform>().anchoredPosition = location;
        
        gears.Add(newGear.gameObject);

        var texts = newGear.GetComponentsInChildren<Text>();
        texts[0].text = firstLetter;
        texts[1].text = secondLetter;
        // Filler letters come from indexes 0 to 25 of the set, so with the English set they are
        // always A to Z and never the punctuation or space.
        texts[2].text = language.Substring(Random.Range(0,26),1);
        texts[3].text = language.Substring(Random.Range(0, 26),1);

        // Applies 12 - k quarter turns, between 1 and 12; for example, k = 9 gives three turns,
        // 270 degrees.
        for (int k = Random.Range(0,12); k < 12; k++)
        {
            newGear.transform.Rotate(0,0,90);
        }
        // Resets all four labels to world rotation zero so the letters read upright on the turned
        // gear.
        for (int i = 0; i < 4; i++)
        {
            texts[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

    }

   
    public bool isSolutionValid()
    {
        bool validSolution = true;
        foreach (var gear in gears)
        {
            var angle = Mathf.Abs(gear.transform.GetComponent<RectTransform>().localEulerAngles.z);
            // Allows one degree either side of 135 on every gear; an empty gear list counts as
            // valid.
            if (Mathf.Abs(angle - 135) > 1)
            {
                validSolution = false;
            }
        }
        return validSolution;
    }

   
    public void validButton()
    {
         
        if (isSolutionValid())
        {
            validText.text = "Correct solution";
        }
        else
        {
            validText.text = "Incorrect solution";
        }
    }
}
