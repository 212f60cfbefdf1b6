using UnityEngine;

/// <summary>
/// Clip a block plays when a bomb hits it.
/// </summary>
public class DeleteBlockSE : MonoBehaviour
{
    public AudioClip clips;
}
