using UnityEngine;

/// <summary>
/// Settings that live across scenes: the content root and what one scene leaves for the next.
/// </summary>
public class MainSettings
{
    public static readonly MainSettings Instance = new MainSettings();

    public string DEFAULT_PATH = Application.streamingAssetsPath;

    /// <summary>Set by the vocabulary screen's favourites button; the word list opens on its favourites.</summary>
    public bool favouriteIsOn;

    /// <summary>Where the irregular-verbs page returns to, set by IrregularButton.</summary>
    public bool backToAct;
    public string prevScene;
    public string prevBundlePath;
}
