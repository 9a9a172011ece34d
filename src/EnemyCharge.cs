using UnityEngine;

/// <summary>
/// Chases the player for at most followDuration seconds in total. Once the timer reaches zero the
/// enemy never starts again, because starting requires timer &gt; 0.
/// </summary>
public class EnemyCharge : MonoBehaviour
{
    public Transform pTransform;
    private float timer;
    private bool isFollowing = false;

    public float moveSpeed = 5f;
    public float detectionRange = 15f;
    public float followDuration = 10f;

    void Start()
    {
        timer = followDuration;
    }

    void FixedUpdate()
    {
        if (pTransform == null) return;

        // Check if the player is within a certain range to start following
        if (Vector3.Distance(transform.position, pTransform.position) <= detectionRange && !isFollowing && timer > 0)
        {
            isFollowing = true;
        }

        if (isFollowing)
        {
            if (timer > 0)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this counts scaled
                // game seconds.
                timer -= Time.deltaTime;

                // Move towards the player
                Vector3 direction = (pTransform.position - transform.position).normalized;
                direction.y = 0;

                // LookRotation needs a non-zero vector. This one is zero when the player is
                // straight above the enemy.
                if (direction != Vector3.zero)
                {
                    transform.rotation = Quaternion.LookRotation(direction);
                }

                transform.position += direction * moveSpeed * Time.deltaTime;
            }
            else
            {
                isFollowing = false;
                Debug.Log("Enemy lost interest.");
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // When Player Touch Enemy, Player Dies
        // We Createa GameCommunicator Instance To Easily Manage Objects That Area
        // Attached To Different GameObjects

        if (other.CompareTag("Player"))
        {
            GameCommunicator.Instance.Death();

        }

    }
}
