using System;

/// <summary>
/// The state of one scene of a lesson, kept in the lesson's lib.LessonData.
/// </summary>
[Serializable]
public class ActivityData
{
    public string sceneID;
    public bool isActivity;
    public bool isCompleted;
    public bool isChecked;
    public int score;
    public int attempts;
    public bool infoShow;
}
