/*
 * Kills the player on contact while the statue is unseen. When an object tagged Player enters the
 * trigger and is173watched is false, it plays one of three snap sounds at random and calls
 * Player_Status.Die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Snap_Attack_Check : MonoBehaviour
{
    public SCP_173_AI AI173;
    public Player_Status player_Status;

    public AudioSource NS1;
    public AudioSource NS2;
    public AudioSource NS3;
    int rand;

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && AI173.is173watched == false)
        {
            StartCoroutine(Snapsound());
            player_Status.Die();
        }
    }
    IEnumerator Snapsound()
    {
        // The integer Range(0, 3) yields 0, 1 or 2, one value for each sound.
        rand = UnityEngine.Random.Range(0, 3);
        if (rand == 0)
        {
            NS1.Play();
        }
        else if (rand == 1)
        {
            NS2.Play();
        }

        else if (rand == 2)
        {
            NS3.Play();
        }
        yield return null;
    }
}
