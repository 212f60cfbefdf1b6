using UnityEngine;

/// <summary>
/// Destroys its object DESTROYTIME seconds after it spawns.
/// </summary>
public class EffectMaster : MonoBehaviour
{
    public float DESTROYTIME;

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, DESTROYTIME);
    }
}
