/*
 * Moves a block that wanders. Once its HP reaches zero it is destroyed and counted in
 * Game.BreakCnt, and every half second it picks one of five moves at random and passes the choice
 * to the Animator's Walk value.
 */
using UnityEngine;

public class Enemy : Block
{
    float ActTime = 0.5f;
    float AddTime;
    GameObject objGame;

    Rigidbody2D rigidbody2D2;
    const float Bound = 0f;

    // Use this for initialization
    void Start()
    {
        objGame = GameObject.Find("ObjSystem");
        rigidbody2D2 = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(HP <= 0){
            Destroy(gameObject);
            Game gm = objGame.GetComponent<Game>();
            gm.BreakCnt++;
        }

        AddTime += Time.deltaTime;
        Vector3 Pos = transform.position;
        // Below y = 0 the timer is forced to expire and the move is forced to 2, which is upward,
        // so it climbs back every frame until it is at or above that line.
        if(Pos.y < Bound){
            AddTime = ActTime;
        }

        if(AddTime >= ActTime){
            // Values 0 to 4 mean stop, go down, go up, go right and go left, each at speed 2.
            int rand = Random.Range(0, 5);
            if (transform.position.y < Bound)
            {
                rand = 2;
            }
            GetComponent<Animator>().SetInteger("Walk", rand);
            if(rand == 0){
                rigidbody2D2.velocity = new Vector2(0, 0);
            }
            if(rand == 1){
                rigidbody2D2.velocity = new Vector2(0, -2);
            }    
            if (rand == 2)
            {
                rigidbody2D2.velocity = new Vector2(0, 2);
            }

            if (rand == 3)
            {
                rigidbody2D2.velocity = new Vector2(2, 0);

                // The sign of localScale.x mirrors the sprite: it is positive when moving right
                // and negative when moving left.
                Vector2 scale2 = transform.localScale;
                if (scale2.x < 0)
                {
                    scale2.x = scale2.x * -1;
                }
                transform.localScale = new Vector2(scale2.x, scale2.y);

            }
            if (rand == 4)
            {
                rigidbody2D2.velocity = new Vector2(-2, 0);

                Vector2 scale2 = transform.localScale;
                if (scale2.x > 0)
                {
                    scale2.x = scale2.x * -1;
                }
                transform.localScale = new Vector2(scale2.x, scale2.y);
            }
            AddTime = 0;
        }
        
    }
}
