/*
 * One-shot trap. The first time the player enters, the trigger plate sinks 0.33 over 0.2 s, and
 * then the hidden trap is shown.
 */
using DG.Tweening;
using DG.Tweening.Core.Easing;
using UnityEngine;


public class TrapController : MonoBehaviour
{
    [SerializeField] private GameObject trapTrigger;
    [SerializeField] private GameObject Trap;
    private bool isTriggred;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        isTriggred = false;
        trapTrigger.SetActive(true);
        Trap.SetActive(false);




    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && isTriggred == false)
        {
            isTriggred = true;
            trapTrigger.transform.DOMoveY(trapTrigger.transform.position.y - 0.33f, 0.2f).OnComplete(()=>{
                Trap.SetActive(true);
                // After being shown, the trap bobs up 0.15 and back forever, taking 4 s for each
                // linear leg.
                Trap.transform.DOMoveY(Trap.transform.position.y + 0.15f, 4f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear);
            });

        }
    }
}
