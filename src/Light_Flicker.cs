/*
 * Makes the Light on this object flicker without end. Update starts a coroutine whenever none is
 * running, and it turns the light off for 0.1 to 0.3 seconds, then on for 0.1 to 0.4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Light_Flicker : MonoBehaviour
{
    /// <summary>
    /// Stays true for a whole off-on cycle, so Update starts the next coroutine only after the
    /// current one ends.
    /// </summary>
    public bool isflickering = false;
    public float timedelay;

    void Update()
    {
        if (isflickering == false)
        {
            StartCoroutine(FlickeringLight());
        }
    }

    IEnumerator FlickeringLight()
    {
        isflickering = true;
        gameObject.GetComponent<Light>().enabled = false;
        timedelay = Random.Range(0.1f,0.3f);
        yield return new WaitForSeconds(timedelay);
        gameObject.GetComponent<Light>().enabled = true;
        timedelay = Random.Range(0.1f, 0.4f);
        yield return new WaitForSeconds(timedelay);
        isflickering = false;
    }

}
