using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;


/// <summary>
/// Changes the shown loading tip to a randomly chosen entry every 5 seconds.
/// </summary>
public class Loading_Screen_Tips : MonoBehaviour
{
    // reference to Textmeshpro text box
    
    public TMP_Text Tips_Box;
    // string of tips
    public string[] Tips;
    // bool checks for whether a number has been selected already
    bool selectedrandnum = false;
    // bool checks for whether a tip has been displayed alr
    bool showntip = false;

    public int rand;
    public void Update()
    {
        // starts coroutine to select random number
        if (selectedrandnum == false)
        {
            StartCoroutine(Rand());
        }
        
        // starts coroutine to show tip
        if (showntip == false)
        {
            StartCoroutine(Showtip());
        }
    }
    // shows tip for 5 seconds, and then disables itself
    IEnumerator Showtip()
    {
        // Reads the index picked by Rand; the two coroutines start in the same frame, and Rand
        // runs first.
        Tips_Box.text = Tips[rand];
        showntip = true;
        yield return new WaitForSeconds(5);
        showntip = false;
        
        
    }
    // selects random number for 5 seconds, then disables
    IEnumerator Rand()
    {
        
        // The upper bound is exclusive, so only the first nine tips (0 to 8) ever show, and Tips
        // needs at least nine entries.
        rand = Random.Range(0, 9);
        selectedrandnum = true;
        yield return new WaitForSeconds(5);
        selectedrandnum = false;
    }
}
