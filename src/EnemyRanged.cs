/*
 * Enemy that, while the player is in range, turns horizontally to face them and fires bullets from
 * a fire point at fireRate shots per second.
 */
using UnityEngine;

public class EnemyRanged : MonoBehaviour
{
    public float range = 16f;
    public float fireRate = 1f;
    public Transform pTransform;
    public GameObject bulletPrefab;
    public Transform firePoint;

    /// <summary>
    /// Starts at zero, so the first shot fires on the first frame the player is in range. It only
    /// counts down while the player is in range.
    /// </summary>
    private float fireTimer;

    void Update()
    {
        if (pTransform == null) return;

        float distance = Vector3.Distance(transform.position, pTransform.position);

        if (distance <= range)
        {
            Vector3 direction = pTransform.position - transform.position;
            direction.y = 0; // keep rotation horizontal

            transform.rotation = Quaternion.LookRotation(direction);

            fireTimer -= Time.deltaTime;

            if (fireTimer <= 0f)
            {
                Shoot();
                // Resets to the shot interval. For example, a fireRate of 2 gives one shot every
                // 0.5 s.
                fireTimer = 1f / fireRate;
            }
        }
    }

    void Shoot()
    {
        GameObject bullet =
            Instantiate(bulletPrefab,
                        firePoint.position,
                        firePoint.rotation);

        Bullet b = bullet.GetComponent<Bullet>();

        // Locked direction at spawn time
        b.SetDirection(firePoint.forward);
    }
}
