/*
 * Keeps this object at the offset from the player that it had at Start, and reapplies that offset
 * every physics step.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    [SerializeField] private Transform pTransform;

    private Vector3 initPlayerPos = Vector3.zero;
    private Vector3 posDiff = Vector3.zero;

    void Start()
    {
        // Time scale carries over scene loads, so any slow motion set earlier is cleared here.
        Time.timeScale = 1f;
        initPlayerPos = pTransform.position;
        posDiff = transform.position - initPlayerPos;
    }

    void FixedUpdate()
    {
        transform.position = pTransform.position + posDiff;
    }
}
