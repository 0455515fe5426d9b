using UnityEngine;

/// <summary>
/// Player_Movement calls PlayFootSteps every frame the player moves: the step sound plays once
/// every footstepsInterval seconds. ResetFootSteps, called while idle, starts the count again.
/// </summary>
public class FootstepsSystem : MonoBehaviour
{
    public AudioSource Footstep;
    public float footstepsInterval = 0.8f;
    float footstepstimer = 0f;

    public void PlayFootSteps()
    {
        footstepstimer += Time.deltaTime;
        if (footstepstimer >= footstepsInterval)
        {
            Footstep.Play();
            footstepstimer = 0f;
        }
    }

    public void ResetFootSteps()
    {
        footstepstimer = 0f;
    }
}
