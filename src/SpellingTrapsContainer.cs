/*
 * Holds references to a spelling-trap row's answer fields, buttons and result images. It can focus
 * the first empty answer field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpellingTrapsContainer : MonoBehaviour
{
    public List<Text> answersList = new List<Text>();
    public Button playBtn;

    public Text Word;
    public Text WordGreek;

    public Image correct;
    public Image wrong;
    public Button checkBtn;
    public Button tryAgainBtn;

    public void ActivateFirstBlankInputField()
    {
        StartCoroutine(Activate());
    }

    IEnumerator Activate()
    {
        // Selection waits until the end of the frame before it runs.
        yield return new WaitForEndOfFrame();
        int i = 0;
        for (; i < answersList.Count; i++)
        {
            if (answersList[i].GetComponent<InputField>().text == "")
            {
                answersList[i].GetComponent<InputField>().Select();
                break;
            }
        }

        // When every field already has text and the list is not empty, the loop ends with i equal
        // to Count and only a debug message is logged.
        if (i == answersList.Count && i!=0)
        {
            Debug.Log("kanena");
        }
    }
    
    
}
