/*
 * Moves the statue toward the player only while no camera sees it. Unity calls OnBecameInvisible
 * when the renderer leaves every camera's view, which starts a NavMesh path. It calls
 * OnBecameVisible when the renderer enters one, which clears the path and plays one of eight
 * horror sounds at random. is173watched records the current state for other components such as
 * Snap_Attack_Check.
 */
using UnityEngine;
using UnityEngine.AI;

public class SCP_173_AI : MonoBehaviour
{
    public GameObject player;

    public bool is173watched;

    public AudioSource Horror1;
    public AudioSource Horror2;
    public AudioSource Horror3;
    public AudioSource Horror4;
    public AudioSource Horror5;
    public AudioSource Horror6;
    public AudioSource Horror7;
    public AudioSource Horror8;

    int rand;
    

    NavMeshAgent navMeshAgent;
   
    public void Start()
    {
        navMeshAgent = this.gameObject.GetComponent<NavMeshAgent>();
    }
    public void OnBecameInvisible()
    {
        // The target is the player's position at this moment. It is not refreshed while the statue
        // stays unseen.
        SetDestination();
        is173watched = false;
    }
    public void OnBecameVisible()
    {
        is173watched = true;
        // Stops the walk, so the statue never moves while watched.
        navMeshAgent.ResetPath();

        // The integer Range excludes its upper bound, so it yields 0 to 7, one value for each
        // sound.
        rand = UnityEngine.Random.Range(0, 8);
        if (rand == 0)
        {
            Horror1.Play();
        }
        else if (rand == 1)
        {
            Horror2.Play();
        }
        else if (rand == 2)
        {
            Horror3.Play();
        }
        else if (rand == 3)
        {
            Horror4.Play();
        }
        else if (rand == 4)
        {
            Horror5.Play();
        }
        else if (rand == 5)
        {
            Horror6.Play();
        }
        else if (rand == 6)
        {
            Horror7.Play();
        }
        else if (rand == 7)
        {
            Horror8.Play();
        }
    }

    public void SetDestination()
    {
        navMeshAgent.SetDestination(player.transform.position);
    }

}
