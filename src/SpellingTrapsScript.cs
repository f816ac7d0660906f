using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spelling-traps panel: shows the words of AddWords.SpellingTraps one at a time with a
/// blank for each trap letter, one answer field per blank, and checks the letters typed.
/// </summary>
public class SpellingTrapsScript : MonoBehaviour
{
    /// <summary>Set in Awake, so it stays unset until the panel first opens.</summary>
    public static SpellingTrapsScript Instance;

    /// <summary>Index into AddWords.SpellingTraps of the word shown.</summary>
    public int currentShowingSpellingTrapWordNumber;

    public SpellingTrapsContainer container;

    /// <summary>The answer field: Text, InputField and OnValueChange, placed two levels below the container.</summary>
    public GameObject answerFieldPrefab;
    public Transform answersParent;

    public Button nextBtn;
    public Button previousBtn;
    public AudioSource audioSource;

    void Awake()
    {
        Instance = this;

        container.playBtn.onClick.AddListener(PlaySpellingTrap);
        container.checkBtn.onClick.AddListener(CheckAnswers);
        container.tryAgainBtn.onClick.AddListener(TryAgain);
        nextBtn.onClick.AddListener(() => ShowSpellingTrap(currentShowingSpellingTrapWordNumber + 1));
        previousBtn.onClick.AddListener(() => ShowSpellingTrap(currentShowingSpellingTrapWordNumber - 1));
    }

    void OnEnable()
    {
        ShowSpellingTrap(0);
    }

    private WordContainer CurrentWord()
    {
        return AddWords.AddWordsVars.SpellingTraps[currentShowingSpellingTrapWordNumber].GetComponent<WordContainer>();
    }

    private void ShowSpellingTrap(int wordNumber)
    {
        ResetPreviousPlayingSpellingTrap();
        currentShowingSpellingTrapWordNumber = wordNumber;

        foreach (Text answer in container.answersList)
        {
            Destroy(answer.gameObject);
        }
        container.answersList.Clear();

        // Trap indexes are 1-based.
        char[] letters = CurrentWord().wordEnglish.text.ToCharArray();
        foreach (string index in CurrentWord().spellingTrapIndexes)
        {
            letters[int.Parse(index) - 1] = '_';

            GameObject answerField = Instantiate(answerFieldPrefab, answersParent);
            OnValueChange onValueChange = answerField.GetComponent<OnValueChange>();
            answerField.GetComponent<InputField>().onValueChanged.AddListener(value => onValueChange.ValueChange());
            container.answersList.Add(answerField.GetComponent<Text>());
        }

        container.Word.text = new string(letters);
        container.WordGreek.text = CurrentWord().wordGreek.text;

        container.correct.gameObject.SetActive(false);
        container.wrong.gameObject.SetActive(false);
        container.tryAgainBtn.gameObject.SetActive(false);
        container.checkBtn.interactable = false;

        previousBtn.interactable = wordNumber > 0;
        nextBtn.interactable = wordNumber < AddWords.AddWordsVars.SpellingTraps.Count - 1;

        container.ActivateFirstBlankInputField();
    }

    private void PlaySpellingTrap()
    {
        audioSource.clip = FindAndPlayClip.FindAndPlayClipVars.PlayCurrentSound(CurrentWord().name);
        audioSource.Play();
    }

    /// <summary>
    /// Right when every field holds the word's letter at its trap index.
    /// </summary>
    private void CheckAnswers()
    {
        bool allCorrect = true;
        for (int i = 0; i < container.answersList.Count; i++)
        {
            char letter = CurrentWord().wordEnglish.text[int.Parse(CurrentWord().spellingTrapIndexes[i]) - 1];
            if (container.answersList[i].GetComponent<InputField>().text != letter.ToString())
            {
                allCorrect = false;
            }
        }

        container.correct.gameObject.SetActive(allCorrect);
        container.wrong.gameObject.SetActive(!allCorrect);
        container.tryAgainBtn.gameObject.SetActive(!allCorrect);
    }

    private void TryAgain()
    {
        foreach (Text answer in container.answersList)
        {
            answer.GetComponent<InputField>().text = "";
        }

        container.wrong.gameObject.SetActive(false);
        container.tryAgainBtn.gameObject.SetActive(false);
        container.ActivateFirstBlankInputField();
    }

    public void ResetPreviousPlayingSpellingTrap()
    {
        audioSource.Stop();
    }
}
