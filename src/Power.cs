/*
 * Listens for 2D trigger entries and checks whether the other object is tagged Pirates.
 */
using UnityEngine;

public class Power : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Pirates")
        {
        }
    }
}
