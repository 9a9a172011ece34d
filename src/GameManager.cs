/*
 * Scene-wide manager that holds the current game state and raises an event on each change. It also
 * opens each stage's door when a mask piece is picked up and switches which enemy groups are
 * active.
 */
using UnityEngine;
using DG.Tweening;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public GameState State;

    [SerializeField] public GameObject door1;
    [SerializeField] public GameObject door2;
    [SerializeField] public EnemyCharge[] enemiesBarbariens;
    public GameObject enemyMages;

    public static event System.Action<GameState> OnGameStateChanged;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UpdateGameState(GameState.MainMenu);
    }

    /// <summary>
    /// State is stored before the handler runs, and subscribers are notified after it. A value
    /// outside the enum throws before any event is raised.
    /// </summary>
    public void UpdateGameState(GameState newState)
    {
        State = newState;

        switch (newState)
        {
            case GameState.MainMenu:
                MainMenu();
                break;
            case GameState.Play:
                Play();
                break;
            case GameState.Pause:
                Pause();
                break;
            default:
                throw new System.ArgumentOutOfRangeException(nameof(newState), newState, null);
        }

        OnGameStateChanged?.Invoke(newState);
    }


    private void Play() { }
    private void MainMenu() { }
    private void Pause() { }

    public void playerPickedUPFirstHalf(){
        Transform door1Transform = door1.transform;
        Vector3 currentRotation = door1Transform.rotation.eulerAngles;
        door1Transform.DORotate(new Vector3(currentRotation.x, 90, currentRotation.z), 3f);
        // The collider is turned off at once, so the doorway is open while the 3 s rotation is
        // still playing.
        door1.GetComponent<BoxCollider>().enabled = false;
        foreach (var enemiesBarbarien in enemiesBarbariens)
        {
            enemiesBarbarien.enabled = true;
        }
    }

    public void playerPickedUPFullMask()
    {
        Transform doorTransform = door2.transform;
        // SetUpdate(false) keeps this tween on scaled time, so slow motion also slows the 10 s
        // rise of 2 units.
        doorTransform.DOMoveY(door2.transform.position.y + 2f, 10f).SetUpdate(false);
        door2.GetComponent<BoxCollider>().enabled = false;
        enemyMages.SetActive(true);
        // Disabling the chasers stops their FixedUpdate movement while the mages take over.
        foreach (var enemiesBarbarien in enemiesBarbariens)
        {
            enemiesBarbarien.enabled = false;
        }
    }

    public enum GameState
    {
        MainMenu,
        Play,
        Pause,
    }

}
