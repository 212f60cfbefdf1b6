/*
 * Floats the stage-clear banner upward with negative gravity. After 9 s it sets Game's gameState
 * to 3 so the next stage loads, then removes itself.
 */
using UnityEngine;

public class GameClear : MonoBehaviour
{
    float ActTime = 9f;
    float AddTime = 0; //経過時間
    GameObject objSystem;

    // Use this for initialization
    void Start()
    {
        objSystem = GameObject.Find("ObjSystem");
        Rigidbody2D rigidbody2D = GetComponent<Rigidbody2D>();
        rigidbody2D.gravityScale = -0.2f;

    }

    // Update is called once per frame
    void Update()
    {
        AddTime += Time.deltaTime;

        if (AddTime >= ActTime)
        {
            Game gm = objSystem.GetComponent<Game>();
            gm.gameState = 3;
            Destroy(gameObject);
            AddTime = 0;
        }
    }
}
