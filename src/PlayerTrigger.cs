/*
 * Damages the Player-tagged mininimPlayer when this object's trigger touches an enemy or obstacle
 * while the player isn't invulnerable, and plays this object's own sound.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour
{
    private AudioSource danoFX;
    private mininimPlayer player;
    
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<mininimPlayer>();
        danoFX = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Enemy") && player.invulnerable == false)
        {
            danoFX.Play();
            // DamagePlayer sets invulnerable, which blocks repeat hits until its blink coroutine
            // ends.
            player.DamagePlayer();
        }

        if(other.gameObject.CompareTag("Obstaculo")){
             if(player.invulnerable == false)
        {
            danoFX.Play();
            player.DamagePlayer();
        }
        }
    }
}
