/*
 * Runs one ball. When it spawns it spends a credit from Game and launches upward, and each physics
 * step it keeps its speed within limits. Each frame it reads Game's power-up timers to set its
 * damage and size. Block hits can drop an item, damage the block, score, and throw bombs, and
 * reaching the out zone spends one of Game's allowed outs.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    float speed = 50;
    GameObject objSystem;
    int AP = 1;
    Vector2 speedBonus;
    public GameObject objBlast;
    public GameObject objBom;
    public AudioSource audioSource;
    public AudioClip[] SE;
    public GameObject[] objItem;
    int Kakuitu = 7;
    // Use this for initialization
    void Start()
    {

        audioSource = GetComponent<AudioSource>();
        audioSource.PlayOneShot(SE[0]);
        objSystem = GameObject.Find("ObjSystem");
        Game gm = objSystem.GetComponent<Game>();
        // Each served ball spends its credit here, and Player serves only while BallCnt is above
        // zero.
        gm.BallCnt--;

        Rigidbody2D rigidbody2D = GetComponent<Rigidbody2D>();
        // The float form of Random.Range gives any horizontal speed from -3 to 3, with upward
        // speed 6.
        rigidbody2D.velocity = new Vector2(Random.Range(-3f, 3f), 6);
    }

    // Update is called once per frame
    void Update()
    {
        Game gm = objSystem.GetComponent<Game>();
        if (gm.KOUKA > 0)
        {
            AP = 3;
        }
        if (gm.KOUKA <= 0)
        {
            AP = 1;
        }

        if (gm.KYODAI > 0)
        {
            transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        if (gm.KYODAI <= 0)
        {
            transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        }
    }

    private void FixedUpdate()
    {
        Rigidbody2D rigidbody2D = GetComponent<Rigidbody2D>();
        Vector2 v2 = rigidbody2D.velocity;
        // The unclamped velocity is kept so OnCollisionEnter2D can score from it.
        speedBonus = v2;

        //速度制限
        if (v2.y > 0)
            v2.y = Mathf.Clamp(v2.y, 3, 8);
        // Horizontal speed keeps a size of 1 to 8: positive x goes to 1..8, then anything below 1,
        // zero included, goes to -8..-1, and downward y is left alone. For example (0.4, 2)
        // becomes (1, 3) and (0, -5) becomes (-1, -5).
        if (v2.x > 0)
            v2.x = Mathf.Clamp(v2.x, 1, 8);
        if (v2.x < 1)
            v2.x = Mathf.Clamp(v2.x, -8, -1);

        // The result is scaled by Time.deltaTime * speed, so with a 0.02 s fixed step it is
        // multiplied by exactly 1.
        rigidbody2D.velocity = new Vector2(v2.x, v2.y) * Time.deltaTime * speed;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Block")
        {
            // The int form of Random.Range excludes its upper bound, so an item drops on one hit
            // in seven, taken from objItem indices 0 to 4.
            int rand = Random.Range(0, Kakuitu);
            if (rand == 0){
                Instantiate(objItem[Random.Range(0, 5)], transform.position, transform.rotation);
            }
            GameObject objEffect = Instantiate(objBlast, transform.position, transform.rotation);
            Destroy(objEffect, 1);
            audioSource.PlayOneShot(SE[Random.Range(1, 7)]);

            Block block = other.gameObject.GetComponent<Block>();
            block.HP -= AP;
            if (block.HP < 1)
            {
                Game gm = objSystem.GetComponent<Game>();
                // The score only grows once the block's HP falls below 1. It grows by Point times
                // the sum of the truncated speed parts, so Point 10 with velocity (2.7, -5.3) adds
                // 10 * (2 + 5) = 70.
                gm.Score += block.Point * (Mathf.Abs((int)speedBonus.y) + Mathf.Abs((int)speedBonus.x));
            }

            Game gm2 = objSystem.GetComponent<Game>();
            if (gm2.BAKUHA > 0)
            {
                for (int i = 0; i <= 2; i++)
                {
                    // While BAKUHA runs, three bombs are thrown, each with a whole-number
                    // horizontal speed from -4 to 3 and downward speed 5.
                    GameObject obj = Instantiate(objBom, transform.position, Quaternion.identity);
                    Rigidbody2D rig = obj.GetComponent<Rigidbody2D>();
                    rig.velocity = new Vector2(Random.Range(-4, 4), -5);
                }
            }
        }

        if (other.gameObject.tag == "Out")
        {
            audioSource.PlayOneShot(SE[7]);
            Game gm = objSystem.GetComponent<Game>();
            gm.OutCnt--;
            // The ball is moved off the field so it cannot hit again before it is destroyed after
            // 3 s, which lets the out sound finish, and untagged so Game does not refund it.
            transform.position = new Vector2(0, 10);
            tag = "Untagged";
            Destroy(gameObject, 3);
        }

        if (other.gameObject.tag == "Shot")
        {
            audioSource.PlayOneShot(SE[0]);
        }
    }
}
