/*
 * Sets Rigidbody velocity from raw input each physics step. Vertical input is negated onto X and
 * horizontal input goes to Z, and the existing Y velocity is kept.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 5f;
    private Rigidbody rb;
    

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Get input
        float moveX = Input.GetAxisRaw("Horizontal");
        float moveZ = -Input.GetAxisRaw("Vertical");

        rb.linearVelocity = new Vector3(moveZ*speed, rb.linearVelocity.y, moveX*speed);
    }
}
