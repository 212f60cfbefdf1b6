/*
 * Controls the player character. FixedUpdate reads the horizontal axis and pushes the body. Update
 * sets the Animator, fires shots left or right, serves new balls and copies HP into Game. Only one
 * of the Fore, Back and Serve buttons is handled per frame, with Fore checked first. Ball hits
 * cost HP, and item pick-ups play a sound.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int HP = 20;
    public float MySpeed;
    public GameObject shotPrefab;
    public GameObject shotEffect;
    public GameObject objBall;
    float keyLR;

    GameObject objSystem;

    Game gm;

    AudioSource audioSource;
    public AudioClip[] SE;
    // Use this for initialization
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        objSystem = GameObject.Find("ObjSystem");
        gm = objSystem.GetComponent<Game>();
    }

    // Update is called once per frame
    void Update()
    {
        // Game checks its own copy of HP for game over, so that copy is refreshed every frame.
        gm.HP = HP;
        if (keyLR > 0)
        {
            GetComponent<Animator>().SetInteger("LeftRight", 1);
        }
        else if (keyLR < 0)
        {
            GetComponent<Animator>().SetInteger("LeftRight", -1);
        }
        else{
            GetComponent<Animator>().SetInteger("LeftRight", 0);
        }

        //ショット処理
        if (Input.GetButtonDown("Fore"))
        {
            // Zeroing keyLR makes the next Update show the neutral pose unless a FixedUpdate reads
            // the axis again first.
            keyLR = 0;
            GetComponent<Animator>().SetBool("ShotFore", true);

            Vector2 objPos = transform.position;
            objPos.y = objPos.y + -0.1f;
            // Fore shots start 0.7 right of and 0.1 below the player, and Back shots mirror this
            // at 0.7 left and 0.1 above.
            objPos.x = objPos.x + 0.7f;
            //弾を生成
            GameObject shot = Instantiate(shotPrefab, new Vector2(objPos.x, objPos.y), transform.rotation);
            //1秒後に消す
            Destroy(shot, 1);
            Rigidbody2D shotrb = shot.GetComponent<Rigidbody2D>();

            // The shot is turned 90 degrees, spun, and given impulses of 100 upward and 30
            // sideways, to the left for Fore and to the right for Back.
            shotrb.transform.Rotate(new Vector3(0, 0, 1), 90);
            //スピン
            shotrb.AddTorque(100);

            shotrb.AddForce(Vector2.up * 100, ForceMode2D.Impulse);
            shotrb.AddForce(Vector2.right * -30, ForceMode2D.Impulse);

            // The effect gets a small impulse and is removed after half a second.
            GameObject shoteffect = Instantiate(shotEffect, new Vector2(objPos.x, objPos.y), transform.rotation);
            Rigidbody2D shoteffectb = shoteffect.GetComponent<Rigidbody2D>();
            shoteffectb.AddForce(Vector2.up * 2.5f, ForceMode2D.Impulse);
            shoteffectb.AddForce(Vector2.right * -1, ForceMode2D.Impulse);
            Destroy(shoteffect, 0.5f);
        }
        else if (Input.GetButtonDown("Back"))
        {
            keyLR = 0;
            GetComponent<Animator>().SetBool("ShotBack", true);

            Vector2 objPos = transform.position;
            objPos.y = objPos.y + 0.1f;
            objPos.x = objPos.x - 0.7f;
            //弾を生成
            GameObject shot = Instantiate(shotPrefab, new Vector2(objPos.x, objPos.y), transform.rotation);
            //1秒後に消す
            Destroy(shot, 1);
            Rigidbody2D shotrb = shot.GetComponent<Rigidbody2D>();

            shotrb.transform.Rotate(new Vector3(0, 0, 1), 90);
            //スピン
            shotrb.AddTorque(-100);

            shotrb.AddForce(Vector2.up * 100, ForceMode2D.Impulse);
            shotrb.AddForce(Vector2.right * 30, ForceMode2D.Impulse);

            GameObject shoteffect = Instantiate(shotEffect, new Vector2(objPos.x, objPos.y), transform.rotation);
            Rigidbody2D shoteffectb = shoteffect.GetComponent<Rigidbody2D>();
            shoteffectb.AddForce(Vector2.up * 2.5f, ForceMode2D.Impulse);
            shoteffectb.AddForce(Vector2.right * 1, ForceMode2D.Impulse);
            Destroy(shoteffect, 0.5f);
        }
        else if (Input.GetButtonDown("Serve"))
        {
            // Serving needs a credit and play state 0. The ball takes its credit in its own Start
            // and appears 1.4 above and 0.2 right of the player.
            if (gm.BallCnt > 0 && gm.gameState == 0)
            {
                GetComponent<Animator>().SetTrigger("serve");
                
                Vector2 objPos = transform.position;
                objPos.y = objPos.y + 1.4f;
                objPos.x = objPos.x + 0.2f;
                GameObject ball = Instantiate(objBall, new Vector2(objPos.x, objPos.y), transform.rotation);
                

                GameObject shoteffect = Instantiate(shotEffect, new Vector2(objPos.x + 0.2f, objPos.y), transform.rotation);
                Rigidbody2D shoteffectb = shoteffect.GetComponent<Rigidbody2D>();
                shoteffectb.AddForce(Vector2.up * 2.5f, ForceMode2D.Impulse);
                shoteffectb.AddForce(Vector2.right * -1, ForceMode2D.Impulse);
                Destroy(shoteffect, 0.5f);
            }
        }

        
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void FixedUpdate()
    {
        keyLR = Input.GetAxisRaw("Key_RightLeft");
        // The keyboard axis wins, and the joypad axis is read only when the keyboard gives 0.
        if (keyLR == 0)
        {
            keyLR = Input.GetAxisRaw("JoyPad_RightLeft");
        }
        Rigidbody2D rigidbody2D = GetComponent<Rigidbody2D>();
        // Movement is applied as a force rather than a set velocity, so speed builds up over
        // several steps.
        rigidbody2D.AddForce(Vector2.right * keyLR * MySpeed * Time.deltaTime);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ball")
        {
            audioSource.PlayOneShot(SE[0]);
            // Ball hits never take HP below 0, and Game ends the match once it is below 1.
            if (HP > 0)
            {
                HP--;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Item")
        {
            audioSource.PlayOneShot(SE[1]);
        }
    }
}
