/*
 * One-shot trap. When the player first enters, the trigger plate sinks 0.5 over 0.2 s and is
 * hidden. The trap then stretches along Z and back five times, and its collider is switched off at
 * the end.
 */
using DG.Tweening;
using DG.Tweening.Core.Easing;
using UnityEngine;


public class Trap2Controller : MonoBehaviour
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
            // The flag is set before the tween starts, so later entries during the animation do
            // nothing.
            trapTrigger.transform.DOMoveY(trapTrigger.transform.position.y - 0.5f, 0.2f).OnComplete(()=>{
                trapTrigger.SetActive(false);
                Trap.SetActive(true);
                BoxCollider myCol = Trap.GetComponent<BoxCollider>();
                // Five yoyo legs is an odd count, so the tween ends stretched at 120. The
                // completion callback shrinks it back to 1 and disables the collider.
                Trap.transform.DOScaleZ(120f, 1f).SetLoops(5, LoopType.Yoyo).OnComplete(() =>
                                {
                                    Trap.transform.DOScaleZ(1f, 0.1f);
                                    myCol.enabled = false;
                                });

                // The collider's local Z size goes to 0.07 and back over two 0.6 s legs while the
                // scale tween runs.
                DOTween.To(() => myCol.size, x => myCol.size = x, new Vector3(myCol.size.x, myCol.size.y, .07f),
                 .6f).SetLoops(2, LoopType.Yoyo);
            });

        }
    }
}
