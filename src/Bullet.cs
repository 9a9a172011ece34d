using UnityEngine;

/// <summary>
/// Fired by EnemyRanged. Flies along the direction it was given at spawn, and the player dies on
/// touching it.
/// </summary>
public class Bullet : MonoBehaviour
{
    public float speed = 10f;

    private Vector3 direction;

    public void SetDirection(Vector3 dir)
    {
        direction = dir;
    }

    void Update()
    {
        transform.position += direction * speed * Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameCommunicator.Instance.Death();
        }
    }
}
