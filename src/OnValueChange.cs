/*
 * Handles edits to one answer field in the spelling-trap row two levels up, for the word shown
 * now. It finds the letter position this field checks. If that letter is lowercase, it lowercases
 * the typed text. The check button is enabled only while every answer field has text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OnValueChange : MonoBehaviour
{
    private SpellingTrapsContainer currentSpellingTrapContainer;
    private int currentTextIndex;
    private int indexToExaminate;

    private void SetCheckBtnState()
    {
        // The button starts enabled and turns off at the first empty field, so an empty
        // answersList leaves it enabled.
        currentSpellingTrapContainer.checkBtn.interactable = true;

        foreach (Text inputField in currentSpellingTrapContainer.answersList)
        {
            if (inputField.GetComponent<InputField>().text == "")
            {
                currentSpellingTrapContainer.checkBtn.interactable = false;
            }
        }
    }

    public void ValueChange()
    {
        currentSpellingTrapContainer = transform.parent.parent.GetComponent<SpellingTrapsContainer>();
        currentTextIndex = currentSpellingTrapContainer.answersList.IndexOf(GetComponent<Text>());

        WordContainer currentWordContainer =
            AddWords.AddWordsVars.SpellingTraps[
                    SpellingTrapsScript.Instance.currentShowingSpellingTrapWordNumber]
                .GetComponent<WordContainer>();

        // spellingTrapIndexes holds one-based positions as strings, in answer-field order. For
        // example, "3" gives indexToExaminate 2, which is the third character of the English word.
        indexToExaminate = int.Parse(currentWordContainer.spellingTrapIndexes[currentTextIndex]) - 1;

        // A character differs from its uppercase form only if it is a lowercase letter. An
        // uppercase or non-letter target leaves the typed text as it was entered.
        if (currentWordContainer.wordEnglish.text[indexToExaminate].ToString().ToUpper() !=
            currentWordContainer.wordEnglish.text[indexToExaminate].ToString())
            GetComponent<InputField>().text = GetComponent<InputField>().text.ToLower();

        SetCheckBtnState();
    }

    IEnumerator DeselectText()
    {
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < currentSpellingTrapContainer.answersList.Count; i++)
        {
            if (currentSpellingTrapContainer.answersList[i].GetComponent<InputField>().isFocused)
            {
                currentSpellingTrapContainer.answersList[i].GetComponent<InputField>().MoveTextEnd(false);
                break;
            }
        }
    }
}
