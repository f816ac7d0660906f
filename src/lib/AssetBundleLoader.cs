using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace lib
{
    /// <summary>
    /// Opens scenes of the chosen lesson's bundle and loads assets from bundles under DEFAULT_PATH.
    /// </summary>
    public class AssetBundleLoader
    {
        public static readonly AssetBundleLoader Instance = new AssetBundleLoader();

        /// <summary>The lesson bundle of the open scene, such as "Lesson1/lesson1".</summary>
        public string LessonBundlePath;
        public string activeScene;

        /// <summary>The asset that the last loadAssetAsync loaded.</summary>
        public GameObject loadedAsset;

        /// <summary>Switches to the scene; the open scene is always unloaded.</summary>
        public void loadScene(string scene, string bundlePath, bool unloadCurrentScene)
        {
            LessonBundlePath = bundlePath;
            activeScene = scene;
            SceneManager.LoadScene(scene);
        }

        /// <summary>Yielded in a coroutine; leaves the asset in loadedAsset.</summary>
        public IEnumerator loadAssetAsync(string assetName, string bundlePath)
        {
            AssetBundleCreateRequest bundleRequest = AssetBundle.LoadFromFileAsync(MainSettings.Instance.DEFAULT_PATH + "/" + bundlePath);
            yield return bundleRequest;

            AssetBundleRequest assetRequest = bundleRequest.assetBundle.LoadAssetAsync(assetName);
            yield return assetRequest;

            loadedAsset = assetRequest.asset as GameObject;
        }
    }
}
