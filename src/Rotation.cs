/*
 * Spins the object clockwise about z by Speed degrees per elapsed second.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public int Speed;
    private float i;

    private void Update()
    {
        i += Time.deltaTime;
        transform.rotation = Quaternion.Euler(0,0, -i * Speed);
    }
}
