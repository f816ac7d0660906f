/*
 * Shows a button for reaching the irregular-verb material and records where to come back to. Start
 * builds a fixed set of lesson-and-activity keys. When the button is set to return to an activity
 * and the current lesson and scene are not in that set, it hides itself. A click stores the flag
 * and the current bundle path and scene in MainSettings, and plays a sound. BackIrregular later
 * reads these values to decide where to go.
 */
using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class IrregularButton : MonoBehaviour, IPointerClickHandler
{
	public AudioClip clickSound;

	public bool backToAct;

	List<string> lessonsWithIrregular = new List<string>();

	/// <summary>
	/// Keys take the form "LessonN/ActM" and are compared against the lesson folder plus the active
	/// scene name.
	/// </summary>
	private void addLessonsWithIrregular()
	{
		// Lesson7
		lessonsWithIrregular.Add("Lesson7/Act4");
		lessonsWithIrregular.Add("Lesson7/Act5");
		lessonsWithIrregular.Add("Lesson7/Act6");

		// Lesson8
		lessonsWithIrregular.Add("Lesson8/Act6");

		// Lesson13
		lessonsWithIrregular.Add("Lesson13/Act5");

		// Lesson15
		lessonsWithIrregular.Add("Lesson15/Act5");
		lessonsWithIrregular.Add("Lesson15/Act6");
		lessonsWithIrregular.Add("Lesson15/Act7");

		// Lesson19
		lessonsWithIrregular.Add("Lesson19/Act5");
		lessonsWithIrregular.Add("Lesson19/Act6");

		// Lesson21
		lessonsWithIrregular.Add("Lesson21/Act5");
		lessonsWithIrregular.Add("Lesson21/Act6");
		lessonsWithIrregular.Add("Lesson21/Act7");

		// Lesson29
		lessonsWithIrregular.Add("Lesson29/Act7");

		// Lesson30
		lessonsWithIrregular.Add("Lesson30/Act4");
		lessonsWithIrregular.Add("Lesson30/Act5");
		
		// Lesson33
		lessonsWithIrregular.Add("Lesson33/Act5");
		
		// Lesson34
		lessonsWithIrregular.Add("Lesson34/Act5");
	}
	void Start()
	{
		addLessonsWithIrregular();

		// Keeps only the first path segment of the bundle path, so a bundle path "Lesson7/…" with
		// active scene "Act4" forms the key "Lesson7/Act4".
		string activePath = AssetBundleLoader.Instance.LessonBundlePath.Split('/')[0];
		string activeScene = AssetBundleLoader.Instance.activeScene;
		
		// Only buttons with backToAct set are hidden outside the listed activities; others always
		// stay visible.
		if (!lessonsWithIrregular.Contains(activePath + "/" + activeScene) && backToAct)
		{
			gameObject.SetActive(false);
		}
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		// These three values are what BackIrregular uses to return to this exact scene.
		MainSettings.Instance.backToAct = backToAct;
		MainSettings.Instance.prevBundlePath = AssetBundleLoader.Instance.LessonBundlePath;
		MainSettings.Instance.prevScene = AssetBundleLoader.Instance.activeScene;

		EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = clickSound });
	}
}
