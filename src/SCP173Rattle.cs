/*
 * Plays one of three rattle sounds at random, then waits 5 to 12 seconds before Update may start
 * the next round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SCP173Rattle : MonoBehaviour
{
    public bool israttling = false;
    public float timedelay;
    public float rand;
    public AudioSource R1;
    public AudioSource R2;
    public AudioSource R3;
    public AudioSource StoneDrag;


    void Update()
    {
      if(israttling == false) 
        {
        StartCoroutine(Rattle());
        }
    }

    IEnumerator Rattle()
    {
        israttling = true;
        rand = Random.Range(0f, 11f);
        // rand is a float from 0 to 11. Above 7 picks R1, between 4 and 7 picks R2, and between 0
        // and 4 picks R3. Exactly 7, 4 or 0 plays nothing.
        if (rand > 7f)
        {
            R1.Play();
        }
        else if (rand < 7f && rand > 4f)
        {
            R2.Play();
        }
        else if (rand < 4f && rand > 0f)
        {
            R3.Play();
        }
        timedelay = Random.Range(5f, 12f);
        yield return new WaitForSeconds(timedelay);
        israttling = false;
    }
}
