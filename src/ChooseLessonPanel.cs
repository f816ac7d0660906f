/*
 * Fills the panel at Start with 36 lesson buttons named L1 to L36 and captioned Lesson 1 to Lesson
 * 36. Their names become the lesson ids that ChooseLesson passes on.
 */
using UnityEngine;

public class ChooseLessonPanel : MonoBehaviour {

    public GameObject ChooseLessonButton;

    void Start () {
        for (int i = 0; i < 36; i++) {
            GameObject buttonClone = Instantiate(ChooseLessonButton, transform);
            buttonClone.GetComponentInChildren<UnityEngine.UI.Text>().text = "Lesson " + (i + 1);
            buttonClone.name = "L" + (i + 1);
        }
    }
}
