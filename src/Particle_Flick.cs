/*
 * Cycles the ParticleSystem on this object without end. A coroutine stops it for 7 to 18 seconds,
 * plays it for 0.2 to 0.4 seconds, then clears the flag so Update starts the next cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Particle_Flick : MonoBehaviour
{
    public bool isflickering = false;
    public float timedelay;
    ParticleSystem Particlesystem;

    // Start is called before the first frame update
    void Start()
    {
        // Start runs before the first Update, so the first coroutine already has a system to stop.
        Particlesystem = gameObject.GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (isflickering == false)
        {
            StartCoroutine(FlickeringParticle());
        }
    }

    IEnumerator FlickeringParticle()
    {
        isflickering = true;
        Particlesystem.Stop();
        timedelay = Random.Range(7f, 18f);
        yield return new WaitForSeconds(timedelay);
        Particlesystem.Play();
        timedelay = Random.Range(0.2f, 0.4f);
        yield return new WaitForSeconds(timedelay);
        isflickering = false;
    }
}
