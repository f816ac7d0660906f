using lib;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One per scene: takes this scene's entry from the lesson's saved LessonData, or adds its own,
/// and saves the lesson's data again when the scene closes, so the lesson menu sees what is done.
/// </summary>
public class SceneData : MonoBehaviour
{
    public string lessonID;
    public string sceneID;
    public bool enableSave = true;
    public ActivityData activityData = new ActivityData();

    private LessonData lessonData = new LessonData();

    void Awake()
    {
        lessonID = SaveLoadManager.Instance.lessonID;
        sceneID = SceneManager.GetActiveScene().name;

        SaveLoadManager.Instance.Load(lessonID + ".Info", lessonData);

        ActivityData saved = lessonData.data.Find(item => item.sceneID == sceneID);
        if (saved != null)
        {
            activityData = saved;
        }
        else
        {
            activityData.sceneID = sceneID;
            lessonData.data.Add(activityData);
        }
    }

    void OnDestroy()
    {
        if (enableSave)
        {
            SaveLoadManager.Instance.Save(lessonID + ".Info", lessonData);
        }
    }
}
