/*
 * Data-only component holding a scene name and a direction string; it has no behaviour of its own.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public string NextScene;
    public string Direction;
}
