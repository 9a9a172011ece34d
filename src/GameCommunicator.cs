using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class GameCommunicator : MonoBehaviour
{

    // Singleton instance of GameCommunicator
    public static GameCommunicator Instance
    {
        get;
        private set;
    }

    // Makes getting the player game object easy
    [SerializeField] private PlayerController player;

    [SerializeField] private GameObject deathCanvas;
    [SerializeField] private Image deathBG;
    [SerializeField] private Image deathTextImage;

    // How long the fading effect should last
    [SerializeField] private float fadeDuration = 1.5f;
    public float deathBGFadeDuration = 2f;
    public float deathImageFadeDuration = 1.8f;
    private Cooldown deathcd;
    [SerializeField] private Image winImage;

    private bool isDying = false;

    /// <summary>
    /// The first instance wins, and any later copy destroys its whole GameObject.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        deathcd = new Cooldown(1f, false, RestartLevel);
    }


    // death and restart
    public void Death(){
        // Slows the game to half speed while the death screens fade in.
        Time.timeScale = 0.5f;
        deathCanvas.SetActive(true);

        // Repeated hits call Death again, but only the first starts the sequence.
        if (!isDying)
        {
            StartCoroutine(PlayerDeathSequence());
        }
    }

    // Plays death animaions.  
    private IEnumerator PlayerDeathSequence()
    {
        // Stays true until the scene reloads, which recreates this component.
        isDying = true;

        // Black Background Fading In
        yield return StartCoroutine(DeathBGRoutine());

        // Wait For Wasted Image to Fade In
        yield return StartCoroutine(DeathTextImageRoutine());

        // Restart Level
        RestartLevel();
    }

    void FixedUpdate()
    {
        deathcd.Update(Time.unscaledDeltaTime);
    }

    public void RestartLevel()
    {
        Debug.Log("Restarting Level");
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }


    public void PlayerWon()
    {
        StartCoroutine(PlayerWonRoutine());
    }

    private IEnumerator PlayerWonRoutine()
    {
        // The fade below uses unscaled time, so it lasts fadeDuration real seconds despite the
        // slow-down.
        Time.timeScale = 0.42f;
       
        winImage.gameObject.SetActive(true);

        float elapsed = 0f;
        Color color = winImage.color;

        while (elapsed < fadeDuration)
        {
            elapsed += Time.unscaledDeltaTime;
            // Lerp clamps, so alpha stops at 1 even when elapsed overshoots on the last frame.
            color.a = Mathf.Lerp(0f, 1f, elapsed / fadeDuration);
            winImage.color = color;

            yield return null;
        }

        // Continue Playing Game
        Time.timeScale = 1f;

        // Time scale must be back to 1 before this, because it carries into the loaded scene.
        SceneManager.LoadScene(GetNextLevelIndex());
    }

    private IEnumerator DeathBGRoutine()
    {
        // Fades in Background Screen

        // Elapsed time is 0 because we have not began fading
        float elapsed = 0f;

        Color color = deathBG.color;

        while (elapsed < deathBGFadeDuration)
        {
            // Unscaled time keeps the 2 s and 1.8 s fades in real seconds, about 3.8 s before the
            // restart.
            elapsed += Time.unscaledDeltaTime;

            // Sets color to desired transparency
            color.a = Mathf.Lerp(0f, 1f, elapsed / deathBGFadeDuration);

            deathBG.color = color;

            // Waits till next tick 
            yield return null;
        }
    }

    private IEnumerator DeathTextImageRoutine()
    {
        // Fades in Message Screen

        deathTextImage.gameObject.SetActive(true);

        float elapsed = 0f;

        Color color = deathTextImage.color;

        while (elapsed < deathImageFadeDuration)
        {
            elapsed += Time.unscaledDeltaTime;

            // Sets color to desired transparency
            color.a = Mathf.Lerp(0f, 1f, elapsed / deathImageFadeDuration);

            deathTextImage.color = color;

            // Waits till next tick 
            yield return null;
        }
    }

    /// <summary>
    /// The next scene must exist in the build settings at this index.
    /// </summary>
    private int GetNextLevelIndex()
    {
        return SceneManager.GetActiveScene().buildIndex + 1;
    }
}
