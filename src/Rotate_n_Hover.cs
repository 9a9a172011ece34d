using UnityEngine;
using DG.Tweening;

public class Rotate_n_Hover : MonoBehaviour
{
    // float to control how high the coins bounce up and down.
     [SerializeField] private float hoverHeight = 0.5f;

    /// <summary>
    /// Moves up by hoverHeight world units and back, 0.1 s each way.
    /// </summary>
    void Start()
    {
        // Bounce the coins up and down using hoverHeight. 
         transform.DOMoveY(transform.position.y + hoverHeight, 0.1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
}
