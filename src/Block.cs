using UnityEngine;

/// <summary>
/// Breakable target; HP and Point are set per prefab.
/// </summary>
public partial class Block : MonoBehaviour
{

    public int HP;
    public int Point;

    GameObject objSystem;

    // Use this for initialization
    void Start()
    {
        objSystem = GameObject.Find("ObjSystem");
    }

    // Update is called once per frame
    void Update()
    {
        // Removal is done in Update rather than at the hit, so HP can reach zero from more than
        // one source.
        if(HP <= 0){
            Destroy(gameObject);
            Game gm = objSystem.GetComponent<Game>();
            // Counted once, because the destroyed object gets no further Update.
            gm.BreakCnt++;
        }
    }
}
