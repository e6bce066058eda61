/*
 * Flies along its local right axis, damages the EnemyController on any Enemy-tagged object it
 * touches, and removes itself on any trigger contact or after one second.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;
    float timeDestroy;
    public int damage;

    void Start()
    {
        timeDestroy = 1;
        Destroy(this.gameObject, timeDestroy);
        damage = 1;
    }

    void Update()
    {
        transform.Translate(Vector2.right * speed * Time.deltaTime);
    }
    void OnTriggerEnter2D(Collider2D other){
        if(other.CompareTag("Enemy")){
            EnemyController enemyController = other.GetComponent<EnemyController>();
            if(enemyController != null){
                enemyController.DamageEnemy(damage);
            }
        }
        
        // This runs for every trigger, enemy or not, so any trigger contact ends the bullet.
        Destroy(this.gameObject);

    }

}
