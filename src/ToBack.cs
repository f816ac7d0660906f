/*
 * On click, loads the Vocabulary scene or the LessonMenu scene from the lesson bundle path.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class ToBack : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Static, so it is shared by every instance. It is copied from MainSettings at Start, before
    /// the list's OnDisable clears that setting.
    /// </summary>
    public static bool backToVoc = false;

    private void Start()
    {
        backToVoc = MainSettings.Instance.favouriteIsOn;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (backToVoc)
        {
            lib.AssetBundleLoader.Instance.loadScene("Vocabulary", lib.AssetBundleLoader.Instance.LessonBundlePath, true);
        }
        else
        {
            lib.AssetBundleLoader.Instance.loadScene("LessonMenu", lib.AssetBundleLoader.Instance.LessonBundlePath, true);
        }
    }
}
