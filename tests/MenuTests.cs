/*
 * Uses in-memory scene lists to check the menu flow. The main menu's buttons quit and load the
 * story scene. The story text scrolls until Space is pressed, then the panel alpha and music
 * volume ramp over about a second before the level loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuStartsTheStoryAndQuits()
    {
        SceneManager.scenesInBuild = new[] { "MainMenu", "BackStoryScroller" };
        var menu = new GameObject("MainMenu").AddComponent<MainMenuManager>();
        bool quit = false;
        Application.quitting += () => quit = true;

        menu.OnClickQuitButton();
        menu.OnClickStartGameButton();
        // The active scene is checked only after one frame has run.
        Engine.Frame();

        Assert.True(quit);
        Assert.Equal("BackStoryScroller", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StoryScrollsUntilSpaceThenFadesAndLoadsTheLevel()
    {
        SceneManager.scenesInBuild = new[] { "BackStoryScroller", "SampleScene" };
        var story = new GameObject("Story").AddComponent<StoryManager>();
        var text = new GameObject("StoryText").transform;
        var panel = new GameObject("FadePanel").AddComponent<Image>();
        var music = new GameObject("Music").AddComponent<AudioSource>();
        Set(story, "storyText", text);
        Set(story, "fadeOutPanel", panel);
        Set(story, "music", music);

        Run(1f);
        // 50 frames scroll the text from y 0 to 35, which is 35 units a second.
        Assert.Equal(35f, text.position.y, 1);

        // As at 100 fps: no fixed step.
        Input.Press(KeyCode.Space);
        Engine.Frame(0.01f);
        Run(0.5f);
        // The 0.01 s frame adds 0.35 and the next 25 frames add nothing, so scrolling stops once
        // Space is read.
        Assert.Equal(35.35f, text.position.y, 2);
        Assert.InRange(panel.color.a, 0.45f, 0.55f);
        Assert.InRange(music.volume, 0.45f, 0.55f);
        Assert.NotEqual("SampleScene", SceneManager.GetActiveScene().name);

        Run(0.55f);
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
    }
}
