/*
 * Holds player health, stamina and a status string, and copies stamina from Player_Movement once
 * in Start. Die logs a message and plays a damage sound.
 */
using UnityEngine;

public class Player_Status : MonoBehaviour
{
    public Player_Movement player_Movement;
    public AudioSource Damage1;

    public float health;

    public float stamina;

    public string status;

    private void Awake()
    {

    }
    private void Start()
    {
        stamina = player_Movement.stamina;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Die()
    {
        Debug.Log("You Died! Dumbass!");
        Damage1.Play();
    }

}
