/*
 * Marks this activity button as done when saved lesson info shows its scene as a completed
 * activity.
 */
using lib;
using UnityEngine;
using UnityEngine.UI;

public class CheckActivityState : MonoBehaviour
{
	LessonData lessonData = new LessonData();

	public Sprite doneSprite;
	public SpriteState doneSpriteState;

	void Start()
	{
		// Leaves the button unchanged when no saved info exists for the current lesson ID.
		while (!Storage.Instance.DataSaveExists(SaveLoadManager.Instance.lessonID + ".Info"))
		{
			return;
		}

		Storage.Instance.LoadData(SaveLoadManager.Instance.lessonID + ".Info", lessonData);

		lessonData.data.ForEach(changeActivityState);
	}

	private void changeActivityState(ActivityData activityData)
	{
		// Matches on this object's SceneLoader scene name, so only the record for this button's
		// scene changes the sprites.
		if (activityData.isActivity && activityData.isCompleted && activityData.sceneID == GetComponent<SceneLoader>().sceneName)
		{
			GetComponent<Image>().sprite = doneSprite;
			GetComponent<Button>().spriteState = doneSpriteState;
		}
	}
}
