using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One entry of the word list. Tapping it shows its translation and example and plays its
/// sounds: its own clip, then each of soundNamesToPlay in turn.
/// </summary>
public class WordListIndex : MonoBehaviour, IPointerClickHandler
{
    /// <summary>Static handle set in Awake; the last entry to wake wins.</summary>
    public static WordListIndex WordListIndexVars;

    private static WordListIndex previousClickedWord;

    public Text Word;
    public Text lessonNumber;
    public Image favourite;
    public GameObject highlight;

    public bool isFavourite;
    public string English;
    public string Greek;
    public string example;
    public string lessonNumberString;
    public List<string> soundNamesToPlay = new List<string>();

    void Awake()
    {
        WordListIndexVars = this;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AddWordsWordList wordList = AddWordsWordList.AddWordsWordListVars;

        ResetPreviousClickedWord();

        // The translation is the language that the list doesn't show.
        wordList.translation.text = wordList.EnglishToGreek ? Greek : English;
        wordList.example.text = example;

        highlight.SetActive(true);
        previousClickedWord = this;

        StartCoroutine(PlaySounds(wordList));
    }

    IEnumerator PlaySounds(AddWordsWordList wordList)
    {
        List<string> soundNames = new List<string> { name };
        soundNames.AddRange(soundNamesToPlay);

        foreach (string soundName in soundNames)
        {
            foreach (Transform clip in wordList.audioClipsContainer.transform)
            {
                if (clip.name == soundName)
                {
                    wordList.GetComponent<AudioSource>().clip = clip.GetComponent<AudioSource>().clip;
                }
            }
            wordList.GetComponent<AudioSource>().Play();

            yield return new WaitForSeconds(wordList.GetComponent<AudioSource>().clip.length);
        }
    }

    /// <summary>
    /// Unmarks the last chosen entry and stops its sounds.
    /// </summary>
    public void ResetPreviousClickedWord()
    {
        if (previousClickedWord != null)
        {
            previousClickedWord.highlight.SetActive(false);
            previousClickedWord.StopAllCoroutines();
            AddWordsWordList.AddWordsWordListVars.GetComponent<AudioSource>().Stop();
        }
    }
}
