using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the vocabulary screen, filled in by AddWords.
/// </summary>
public class WordContainer : MonoBehaviour
{
    public Text wordNumber;
    public Text wordEnglish;
    public Text wordGreek;
    public Image favourite;
    public Button exampleBtn;
    public Button englishFlagBtn;
    public Button greekFlagBtn;
    public Image highlight;

    public bool isFavourite;
    public string exampleText;
    public string[] spellingTrapIndexes;

    /// <summary>The further sounds of a derivative row, played after the row's own.</summary>
    public List<string> soundNamesToPlay = new List<string>();

    void Start()
    {
        favourite.GetComponent<Button>().onClick.AddListener(() => AddWords.AddWordsVars.ChangeVocabularyFavouriteValue(gameObject));
    }
}
