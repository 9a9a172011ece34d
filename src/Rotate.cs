/*
 * Spins the object every frame at separate per-axis rates in degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{

    public float rotationSpeedX = 90f;
    public float rotationSpeedY = 2f;
    public float rotationSpeedZ;


    
    void Update()
    {
        transform.Rotate(rotationSpeedX * Time.deltaTime, rotationSpeedY * Time.deltaTime, rotationSpeedZ * Time.deltaTime);
    }
}
