/*
 * Adds 10 seconds to Game's KYODAI timer when the Player touches it, during which balls are drawn
 * at scale 0.7 instead of 0.2.
 */
using UnityEngine;

public class ItemKyodai : MonoBehaviour
{

    GameObject objSystem;
    // Use this for initialization
    void Start()
    {
        objSystem = GameObject.Find("ObjSystem");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        //衝突判定
        if (other.gameObject.tag == "Player")
        {
            Game gm = objSystem.GetComponent<Game>();
            gm.KYODAI += 10;
            Destroy(gameObject);
        }
    }
}
