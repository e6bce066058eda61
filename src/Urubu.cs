using UnityEngine;

public class Urubu : EnemyController
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    protected override void Update()
    {
       base.Update();

        if(IsMoving == true){
            // Abs is needed because flip() makes speed negative, and a negative step would make
            // MoveTowards move away from the player.
            transform.position = Vector3.MoveTowards(transform.position, player.position,
            Mathf.Abs(speed * Time.deltaTime));
        }
    }
}
