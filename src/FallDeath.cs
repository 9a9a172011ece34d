using UnityEngine;

/// <summary>
/// Kill volume below the level. The null check skips scenes without a GameCommunicator.
/// </summary>
public class FallDeath : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Ensure that only the player triggers the death, not the enemies
        if (other.CompareTag("Player") && GameCommunicator.Instance != null)
        {
            GameCommunicator.Instance.Death();
        }

    }
}
