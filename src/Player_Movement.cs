/*
 * Drives a first-person player each frame. It reads the raw horizontal and vertical axes, sets one
 * of the idle, walking or running flags that other components read, and paces footsteps to match.
 * It then moves the CharacterController, applies its own gravity, and drains or refills stamina.
 * Running needs the bound run key, movement input and canrun. canrun drops at zero stamina and
 * returns only at 300, so a player who runs out must walk until stamina recovers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class Player_Movement : MonoBehaviour
{
    public CharacterController controller;
    public FootstepsSystem footsteps;
    public AudioSource Panting;
    public AudioSource Panting2;




    public float speed = 0.8f;

    public float runningSpeed = 1f;

    public float gravity = -9.81f;

    public float stamina;
    public float StaminaDrainRate;
    public float staminaregainrate;
    public bool staminaregain;

    Vector3 velocity;

   public bool ismoving;
   public bool isidle;
   public bool isrunning;
   public bool iswalking;
    public bool canrun;

    private void Awake()
    {
        // This replaces any Inspector assignment with the FootstepsSystem on this object.
        footsteps = GetComponent<FootstepsSystem>();
    }



  

    

    // Update is called once per frame
    void Update()
    {                
        float x = Input.GetAxisRaw("Horizontal");
        float z = Input.GetAxisRaw("Vertical");

        if (x != 0 || z != 0)
        {

            ismoving = true;
        } else
        {
            ismoving = false;
        }

        if(KeyBindingManager.GetKey(KeyAction.run) && ismoving == true && canrun == true)
        {
            // Running steps use half the walking interval: 0.4 against 0.8.
            footsteps.footstepsInterval = 0.4f;
            footsteps.PlayFootSteps();
            isrunning = true;
            iswalking = false;
            isidle = false;
        }
        else if (ismoving == true)
        {
            footsteps.footstepsInterval = 0.8f;
            footsteps.PlayFootSteps();
            iswalking = true;
            isidle = false;
            isrunning = false;
        }
        else
        {
            footsteps.ResetFootSteps();
            isidle = true;
            isrunning = false;
            iswalking = false;

        }


        Vector3 move = transform.right * x + transform.forward * z;

        // Normalizing keeps diagonal input at the same speed as one axis. For example, x=1 and z=1
        // give a length of about 1.41, which is scaled back to 1.
        move.Normalize();

        // The speed choice checks only the key and canrun, not movement input. With no input the
        // move vector is zero either way.
        if (KeyBindingManager.GetKey(KeyAction.run) && canrun == true)
        {
            controller.Move(move * runningSpeed * Time.deltaTime);
        }
        else
        {
            controller.Move(move * speed * Time.deltaTime);
        }

        // Vertical velocity builds by gravity each second and goes through its own Move call, so
        // normalizing never shrinks it.
        velocity.y += gravity * Time.deltaTime;

        controller.Move(velocity * Time.deltaTime);
        // Standing on the ground stops the fall, so a step off a ledge falls from rest.
        if (controller.isGrounded && velocity.y < 0)
        {
            velocity.y = 0;
        }

        //Stamina

        if (isrunning == true)
        {
            // Scaled by Time.deltaTime, so the rates are per second at any frame rate.
            stamina -= StaminaDrainRate * Time.deltaTime;
        }
        else if (isrunning == false)
        {
            // Regain stops once stamina reaches 600, though one frame can carry it slightly past.
            if (stamina < 600)
            {
                stamina += staminaregainrate * Time.deltaTime;
            }
        }
        if (stamina <= 0)
        {
            canrun = false;
            // Started once, on the frame that running spends the last stamina, so the panting
            // plays through.
            if (isrunning == true)
            {
                StartCoroutine(Breathing());
            }
        }
        else if (stamina >= 300)
        {
            canrun = true;
        }

    }

    IEnumerator Breathing()
    {
        Panting.Play();
        yield return null;
    }
}
