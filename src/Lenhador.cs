using UnityEngine;

public class Lenhador : EnemyController
{
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    protected override void Update()
    {
       base.Update();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if(IsMoving == true){
            // Only the horizontal velocity is set, so gravity still acts on the vertical axis.
            enemyRb.velocity = new Vector2(speed, enemyRb.velocity.y);
        }
    }
}
