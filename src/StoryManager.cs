using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class StoryManager : MonoBehaviour
{
    [SerializeField] private Transform storyText;
    [SerializeField] private float scrollingSpeed = 35f;
    /// <summary>
    /// Compared with the text's world y position, not its local position.
    /// </summary>
    [SerializeField] private float endOfStoryPosition = 1200f;
    [SerializeField] private float fadeDuration = 1f;
    [SerializeField] private string nextSceneName = "SampleScene";
    [SerializeField] private Image fadeOutPanel;   // Black panel that will be used to fade out the story at the end
    [SerializeField] private AudioSource music; 
    private bool isEnding = false;

    void Start()
    {
        // Ensure panel is fully transparent at start
        Color c = fadeOutPanel.color;
        c.a = 0f;
        fadeOutPanel.color = c;
    }

    void Update()
    {
        if (isEnding) return;

        storyText.position += Vector3.up * scrollingSpeed * Time.deltaTime;

        // Skip story when clicking
        if (Input.GetButtonDown("Submit") || Input.GetKeyDown(KeyCode.Space))
        {
            StartCoroutine(EndStory());
        }
        else if (storyText.position.y >= endOfStoryPosition)
        {
            StartCoroutine(EndStory());
        }
    }

   IEnumerator EndStory()
    {
        // Set before the first yield, so Update returns early from then on and scrolling
        // stops.
        isEnding = true;
        float t = 0f;

        Color panelColor = fadeOutPanel.color;
        // Captured once so the volume fades from its current level. Without an AudioSource only
        // the panel fades.
        float startVolume = music ? music.volume : 0f;

        while (t < fadeDuration)
        {
            // Scaled time, so the fade length follows Time.timeScale.
            t += Time.deltaTime;
            float alpha = t / fadeDuration;

            // fade panel
            panelColor.a = alpha;
            fadeOutPanel.color = panelColor;

            // fade audio
            if (music)
                music.volume = Mathf.Lerp(startVolume, 0f, alpha);

            yield return null;
        }

        SceneManager.LoadScene(nextSceneName);
    }

}
