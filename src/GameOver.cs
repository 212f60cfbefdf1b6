/*
 * Drops the game-over banner, and after 11 s shows the cursor again, which Game hid, and loads the
 * Title scene.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
    float ActTime = 11f;
    float AddTime = 0; //経過時間

	// Use this for initialization
	void Start () {
        Rigidbody2D rigidbody2D = GetComponent<Rigidbody2D>();
        rigidbody2D.gravityScale = 1f;
	}
	
	// Update is called once per frame
	void Update () {
        // Once the banner reaches y = 0 it falls slowly and its collider turns solid, so it can
        // come to rest.
        if (transform.position.y <= 0)
        {
            Rigidbody2D rigidbody2D = GetComponent<Rigidbody2D>();
            rigidbody2D.gravityScale = 0.1f;
            Collider2D collider2D = GetComponent<Collider2D>();
            collider2D.isTrigger = false;
        }

        AddTime += Time.deltaTime;

        if (AddTime >= ActTime)
        {
            Cursor.visible = true;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
            Destroy(gameObject);
        }
	}
}
