/*
 * Loads an audio clip container from an asset bundle when it wakes, then finds clips by the names
 * of the container's children. The static field points to the most recently awakened instance, so
 * other scripts can reach it.
 */
using System.Collections;
using UnityEngine;

public class FindAndPlayClip : MonoBehaviour
{
    public static FindAndPlayClip FindAndPlayClipVars;
    
    public GameObject audioClipsContainer;
    private lib.PopupWindow infoPopup;
    
    private AssetBundleCreateRequest bundleRequest;

    void Awake()
    {
        FindAndPlayClipVars = this;
        StartCoroutine( loadAudioClips() );
    }

    IEnumerator loadAudioClips()
    {
        yield return lib.AssetBundleLoader.Instance.loadAssetAsync( "AudioClipsContainer", "Assets/assets" );
        audioClipsContainer = lib.AssetBundleLoader.Instance.loadedAsset;
    }

    /// <summary>
    /// Checks the direct children in order and returns the clip of the first child whose name
    /// matches exactly. Returns null when no child matches.
    /// </summary>
    public AudioClip PlayCurrentSound(string soundName)
    {
        foreach (Transform child in audioClipsContainer.transform)
        {
            if (child.name == soundName)
            {
                return child.GetComponent<AudioSource>().clip;
            }
        }

        return null;
    }
}
