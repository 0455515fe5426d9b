/*
 * Moves a statue object among four spot transforms at random. Each cycle copies one spot's
 * position and rotation, plays the rattle with random pitch and volume, then waits 8 to 20
 * seconds. Update draws the pick and starts the coroutine only while no cycle is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SCP_173_Title_Movement : MonoBehaviour
{
    public GameObject SCP173;
    public GameObject Spot1;
    public GameObject Spot2;
    public GameObject Spot3;
    public GameObject Spot4;
    public AudioSource Rattle;

    public float timedelay;
    public float rand;

    bool isteleporting = false;



    void Update()
    {
        if (isteleporting == false)
        {
            // The integer Range yields 0 to 4. The value 0 matches no spot, so about one cycle in
            // five leaves the statue in place and silent but still waits the full delay.
            rand = Random.Range(0, 5);
            StartCoroutine(Teleport());
        }
    }

    public void AudioPlay()
    {
        // Pitch is drawn from 0.7 to 1.5, so each rattle sounds at a different speed and tone.
        Rattle.pitch = Random.Range(0.7f, 1.5f);
        Rattle.volume = Random.Range(1.5f, 2f);
        Rattle.Play();
    }

    IEnumerator Teleport()
    {
        isteleporting = true;

        if (rand == 1)
        {
                SCP173.transform.position = Spot1.transform.position;
                SCP173.transform.rotation = Spot1.transform.rotation;
                AudioPlay();
        }
        else if (rand == 2)
        {
           
                SCP173.transform.position = Spot2.transform.position;
                SCP173.transform.rotation = Spot2.transform.rotation;
                AudioPlay();
        }

        else if (rand == 3)
        {
               
                SCP173.transform.position = Spot3.transform.position;
                SCP173.transform.rotation = Spot3.transform.rotation;
                AudioPlay();
        } 

        else if (rand == 4)
        {
                
                SCP173.transform.position = Spot4.transform.position;
                SCP173.transform.rotation = Spot4.transform.rotation;
                AudioPlay();
        }


        timedelay = Random.Range(8f, 20f);
        yield return new WaitForSeconds(timedelay);
        isteleporting = false;
    }
}
