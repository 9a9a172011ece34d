/*
 * Main menu buttons: Start loads the backstory scene by name and Quit closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public void OnClickStartGameButton(){
        SceneManager.LoadScene("BackStoryScroller");
    }

    public void OnClickQuitButton(){
        Application.Quit();
    }
}
