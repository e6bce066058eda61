/*
 * Base behaviour for enemies. Each frame it measures the distance to the Player-tagged object,
 * marks itself moving when that distance is within DistanceAttack, turns to face the player, and
 * updates the animator. Physics steps refresh the ground check. Subclasses override Update and
 * FixedUpdate, call the base versions, and move using IsMoving and the signed speed. Hits come in
 * through DamageEnemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public float speed;
    protected bool IsMoving;
    protected bool isGrounded;
    public float DistanceAttack;
    protected Rigidbody2D enemyRb;
    public Transform groundCheck;
    protected Animator anim;
    protected SpriteRenderer sprite;
    protected Transform player;
    public int health;
    int h;
    private void Awake()
    {
        enemyRb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        // An object tagged Player must exist when this enemy wakes.
        player = GameObject.FindGameObjectWithTag("Player").transform;

    }

    protected float PlayerDistance(){
        return Vector2.Distance(player.position, transform.position);
    }

    protected void flip(){
        sprite.flipX = !sprite.flipX;
        // Speed 2 becomes -2 after one flip and 2 again after the next, so its sign follows the
        // sprite's facing.
        speed *= -1;
    }
    protected virtual void Update()
    {
        float distance = PlayerDistance();

       if(distance <= DistanceAttack){
           IsMoving = true;
       }else{
           IsMoving = false;
       }

       if(IsMoving){
           if(player.position.x > transform.position.x && sprite.flipX == true ||
           player.position.x < transform.position.x && sprite.flipX == false){
                flip();
           }
       }

       // The animator parameters are updated every frame, so the animator sees the enemy stop.
       anim.SetBool("IsMoving", IsMoving);
       anim.SetBool("IsGrounded", isGrounded);

    }

    protected virtual void FixedUpdate()
    {
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.02f);
    }

    public void DamageEnemy(int damageBullet){
        health -= damageBullet;
        StartCoroutine(Damage());
        // With health 3 and damage 1, the third hit brings health to 0 and destroys the enemy.
        if(health < 1){
            Destroy(this.gameObject);
        }
    }
    IEnumerator Damage(){
        sprite.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        sprite.color = Color.white;
    }
}
