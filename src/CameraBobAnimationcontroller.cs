/*
 * Each frame, copies the idle, walking and running flags of a Player_Movement component onto three
 * Animator booleans of the same names, setting one true and the other two false. The Animator must
 * sit on the same object.
 */
using UnityEngine;

public class CameraBobAnimationcontroller : MonoBehaviour
{
    Animator animator;

    public Player_Movement player_Movement;
    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The flags are checked in the order idle, walking, running. If none is set, the Animator
        // keeps its previous booleans.
        if (player_Movement.isidle == true)
        {
            animator.SetBool("isidle", true);
            animator.SetBool("iswalking", false);
            animator.SetBool("isrunning", false);
        }

        else if (player_Movement.iswalking == true)
        {
            animator.SetBool("isidle", false);
            animator.SetBool("iswalking", true);
            animator.SetBool("isrunning", false);
        }

        else if (player_Movement.isrunning == true)
        {
            animator.SetBool("isidle", false);
            animator.SetBool("iswalking", false);
            animator.SetBool("isrunning", true);
        }
    }
}
