using UnityEngine;

/// <summary>
/// Asset data read by the Readme editor window.
/// </summary>
public class Readme : ScriptableObject
{
    // The various sections of the readme
    public Section[] sections;

    // keep track of whether the default layout needs to be loaded
    public bool loadedLayout;

    // The icon used in the Readme Editor window
    public Texture2D icon;

    // The title used in the Readme Editor window
    public string title;

    /// <summary>
    /// Serializable so sections save in the asset and show in the Inspector.
    /// </summary>
    [System.Serializable]
    public class Section
    {
        public string heading;
        public string text;
        public string linkText;
        public string url;
    }
}
