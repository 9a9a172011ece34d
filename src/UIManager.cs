/*
 * Publishes itself as a static instance and fetches GameManager's instance once at Start.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    [SerializeField] private GameManager _GM;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _GM = GameManager.Instance;
    }
}
