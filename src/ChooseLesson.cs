/*
 * Makes a lesson button show its lesson by passing its own GameObject name as the lesson id, then
 * hides the panel holding it.
 */
using UnityEngine;

public class ChooseLesson : MonoBehaviour {

	void Start () {
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnChooseLessonClick);
	}

    void OnChooseLessonClick()
    {
        AddWordsWordList.AddWordsWordListVars.ShowCurrentLessonWords(name);
        transform.parent.gameObject.SetActive(false);
    }
}
