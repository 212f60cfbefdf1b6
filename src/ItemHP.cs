/*
 * Heals the Player by 5 on touch; because Player copies its HP into Game each frame, this also
 * holds off a game over.
 */
using UnityEngine;

public class ItemHP : MonoBehaviour
{

    GameObject objPlayer;
    // Use this for initialization
    void Start()
    {
        objPlayer = GameObject.Find("Player");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        //衝突判定
        if (other.gameObject.tag == "Player")
        {
            Player pl = objPlayer.GetComponent<Player>();
            pl.HP+=5;
            Destroy(gameObject);
        }
    }
}
