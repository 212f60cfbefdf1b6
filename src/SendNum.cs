/*
 * Holds a counter as text, written by Game and read by SuujiUI.
 */
using UnityEngine;

public class SendNum : MonoBehaviour
{
    public string number;
}
