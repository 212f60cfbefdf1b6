/*
 * Adds 20 seconds to Game's KOUKA timer when the Player touches it, during which each ball deals 3
 * damage per block hit instead of 1.
 */
using UnityEngine;

public class ItemKouka : MonoBehaviour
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
            gm.KOUKA += 20;
            Destroy(gameObject);
        }
    }
}
