using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    /// <summary>
    /// On a button: a click opens sceneName from the current lesson bundle.
    /// </summary>
    public class SceneLoader : MonoBehaviour
    {
        public string sceneName;

        void Start()
        {
            GetComponent<Button>().onClick.AddListener(LoadScene);
        }

        public void LoadScene()
        {
            AssetBundleLoader.Instance.loadScene(sceneName, AssetBundleLoader.Instance.LessonBundlePath, true);
        }
    }
}
