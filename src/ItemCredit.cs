/*
 * Adds one credit when the Player touches it, and raises OutCnt too so the extra ball also gets
 * its own allowed out.
 */
using UnityEngine;

public class ItemCredit : MonoBehaviour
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
            gm.BallCnt++;
            gm.OutCnt++;
            Destroy(gameObject);
        }
    }
}
