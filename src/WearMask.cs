/*
 * Mask pickup. On player contact it shows the matching mask, calls the GameManager handler that
 * opens the next door, and hides itself so it only fires once.
 */
using UnityEngine;

public class WearMask : MonoBehaviour
{
    [SerializeField] private bool isFullMask;
    [SerializeField] private GameObject HalfMask;
    [SerializeField] private GameObject FullMask;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
		{
			if(isFullMask){
				FullMask.SetActive(true);
                HalfMask.SetActive(false);
				GameManager.Instance.playerPickedUPFullMask();
            }
            else{
				HalfMask.SetActive(true);
				GameManager.Instance.playerPickedUPFirstHalf();
            }
			this.gameObject.SetActive(false);
		}
    }
}
