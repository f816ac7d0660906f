/*
 * Builds a browsable vocabulary list from an XML file, with one hidden UI entry per word,
 * derivative group and phrase for every lesson element under the document root. Awake resolves the
 * file path, publishes the static instance, picks the lesson and loads saved favourites, so they
 * exist before Start parses the XML and calls LoadEverything. SetCurrentSelectedCategoryList then
 * picks the working set (words, phrases, derivatives or favourites), fills each entry's shown text
 * in the current language and shows either every entry or one lesson's entries. The search, letter
 * and lesson filters only switch entries on or off inside that working set, and OnDestroy writes
 * the favourites back to storage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using UnityEngine.UI;
using System.Linq;

public class AddWordsWordList : MonoBehaviour {
    /// <summary>
    /// Inspector value is a base folder; Awake appends the vocabulary file name to it, or to
    /// MainSettings.DEFAULT_PATH when it is empty.
    /// </summary>
    public string wordlistXMLLoadPath;

    /// <summary>
    /// Set in Awake; the lesson, letter and favourite buttons and the letter panel all reach the
    /// list through this handle, so only the most recently awakened instance is used.
    /// </summary>
    public static AddWordsWordList AddWordsWordListVars;

    public string XMLLoadPath;

    public GameObject WordIndexPrefab;

    public Text translation;

    public Text example;

    public Scrollbar myScrollbar;

    public Sprite favouriteOff;
    public Sprite favouriteOn;
    /// <summary>
    /// When true, the working set is ListOfFavourites and the star list panel replaces the
    /// vocabulary panel.
    /// </summary>
    private bool isFavouriteOn;

    public Button ChangeLanguageBtn;
    public Sprite GreekFlag;
    public Sprite EnglishFlag;

    public Sprite starListOn;
    public Sprite starListOff;
    public Button starListBtn;

    /// <summary>
    /// Holds every entry of all three categories; it is used only to set the sibling order in
    /// SortList.
    /// </summary>
    List<GameObject> WordListContent = new List<GameObject>();

    /// <summary>
    /// Chooses whether entries show and sort by English or Greek text; ChooseLetterPanel also reads
    /// it to pick an alphabet.
    /// </summary>
    public bool EnglishToGreek = true;

    List<GameObject> ListOfWords = new List<GameObject>();
    List<GameObject> ListOfPhrases = new List<GameObject>();
    List<GameObject> ListOfDerivatives = new List<GameObject>();
    /// <summary>
    /// Kept in step with favouriteSave.favouriteList by ChangeFavouriteValue; if a saved key
    /// matches more than once at load, the same entry is added more than once.
    /// </summary>
    public List<GameObject> ListOfFavourites = new List<GameObject>();
    /// <summary>
    /// A copy of a category list, rebuilt on every category, language or favourite switch, so the
    /// filters can toggle entries without touching the source lists.
    /// </summary>
    public List<GameObject> CurrentSelectedCategoryList = new List<GameObject>();

    /// <summary>
    /// Lesson element name used to filter entries against WordListIndex.lessonNumberString.
    /// </summary>
    public string LessonNumber;
    XmlNode CurrentLesson;

    XmlDocument xmlDoc;
    XmlElement baseNode;

    /// <summary>
    /// Number of child nodes under the root, read in Start before LoadEverything loops over them.
    /// </summary>
    int nNodes;

    public Button showAllWordsButton;

    public InputField SearchWord;

    /// <summary>
    /// When true, the search and letter filters ignore the lesson; ShowAllWords sets it and
    /// ShowCurrentLessonWords clears it.
    /// </summary>
    private bool ShowAllWordsClicked;

    public GameObject audioClipsContainer;

    public GameObject starList;
    public GameObject vocabularyList;

    public FavouriteSave favouriteSave = new FavouriteSave();

    /// <summary>
    /// Expected to be "words", "phrases" or "derivatives"; any other value leaves
    /// CurrentSelectedCategoryList as it was.
    /// </summary>
    private string selectedCategory = "words";
    public Button wordsButton;
    public Button phrasesButton;
    public Button derivativesButton;

    /// <summary>
    /// Names of lessons with no phrase elements; ShowCurrentLessonWords greys the phrases button
    /// for them.
    /// </summary>
    private List<string> lessonsWithoutPhrases = new List<string>();

    /// <summary>
    /// Captured before ShowCurrentLessonWords swaps the disabled sprite, so the original state can
    /// be restored.
    /// </summary>
    private UnityEngine.UI.SpriteState defaultCategoryButtonSpriteState;

    private void Awake()
    {
        defaultCategoryButtonSpriteState = phrasesButton.spriteState;

        wordlistXMLLoadPath = string.IsNullOrEmpty(wordlistXMLLoadPath) ? MainSettings.Instance.DEFAULT_PATH + "/Assets/ILEB1Vocabulary.xml" : wordlistXMLLoadPath + "/Assets/ILEB1Vocabulary.xml";

        AddWordsWordListVars = this;
        // audioClipsContainer stays null until the asset bundle load finishes on a later frame.
        StartCoroutine(loadAudioClips());

        // A lesson set in the Inspector wins; otherwise the lesson id comes from the save manager.
        if (string.IsNullOrEmpty(LessonNumber))
        {
            LessonNumber = SaveLoadManager.Instance.lessonID;
        }

        // Must run before Start, because LoadEverything compares each entry against the loaded
        // favourites.
        SaveLoadManager.Instance.Load<FavouriteSave>("FavouriteSave", favouriteSave);
    }

    IEnumerator loadAudioClips()
    {
        yield return lib.AssetBundleLoader.Instance.loadAssetAsync("AudioClipsContainer", "Assets/assets");
        audioClipsContainer = lib.AssetBundleLoader.Instance.loadedAsset;
    }

    private void Start () {
        translation.text = "";
        example.text = "";

		xmlDoc = new XmlDocument();
        // XmlDocument.Load throws on a missing file or malformed XML, and nothing here catches it.
        xmlDoc.Load(wordlistXMLLoadPath);

        baseNode = xmlDoc.DocumentElement;
        nNodes = baseNode.ChildNodes.Count;

        LoadEverything();

        // A favourites flag set elsewhere opens the screen on favourites across all lessons;
        // OnDisable clears the flag again.
        if (MainSettings.Instance.favouriteIsOn)
        {
            ShowAllWordsClicked = true;
            isFavouriteOn = true;
        }

        // First display pass, after every entry exists and favourites are marked.
        SetCurrentSelectedCategoryList();
    }

    void OnDisable()
    {
        MainSettings.Instance.favouriteIsOn = false;
    }

    public void LoadEverything()
    {

        // Each root child is treated as a lesson, and its element Name becomes the lesson id on
        // every entry it produces.
        for (int i = 0; i < nNodes; i++)
        {
            CurrentLesson = baseNode.ChildNodes[i]; 

            if (CurrentLesson.SelectNodes("phrase").Count == 0)
            {
                lessonsWithoutPhrases.Add(CurrentLesson.Name);
                Debug.Log(CurrentLesson.Name);
            }

            #region Words
            // One entry per word element, named lesson plus W plus position; for example, the
            // third word of a lesson named L4 becomes L4W3.
            for (int k = 0; k < CurrentLesson.SelectNodes("word").Count; k++)
            {
                GameObject wordListIndex = Object.Instantiate(WordIndexPrefab, transform);
                wordListIndex.SetActive(false);
                WordListIndex wordListIndexVars = wordListIndex.GetComponent<WordListIndex>();

                wordListIndex.name = CurrentLesson.Name + "W" + (k + 1);

                //Check if this word is inside the favouriteList
                for (int j = 0; j < favouriteSave.favouriteList.Count; j++)
                {
                    // A saved favourite matches on the English text (literal backslash-n turned
                    // into a newline) and the lesson name together.
                    if (favouriteSave.favouriteList[j].EnglishWord == CurrentLesson.SelectNodes("word")[k].SelectSingleNode("English").InnerText.Replace("\\n", "\n") && favouriteSave.favouriteList[j].lesson == CurrentLesson.Name)
                    {
                        wordListIndexVars.favourite.sprite = favouriteOn;
                        wordListIndexVars.isFavourite = true;
                        ListOfFavourites.Add(wordListIndex);
                    }
                }

                // The source text stores line breaks as a backslash followed by n, and Replace
                // turns them into real newlines for display.
                wordListIndexVars.English = CurrentLesson.SelectNodes("word")[k].SelectSingleNode("English").InnerText.Replace("\\n", "\n");
                wordListIndexVars.Greek = CurrentLesson.SelectNodes("word")[k].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");
                wordListIndexVars.example = CurrentLesson.SelectNodes("word")[k].SelectSingleNode("Example").InnerText.Replace("\\n", "\n");

                // Drops the first character of the lesson name, so "L12" shows as "12"; a
                // one-character name shows as empty, and an empty name throws.
                wordListIndex.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(1, CurrentLesson.Name.Length - 1);
                wordListIndex.GetComponent<WordListIndex>().lessonNumberString = CurrentLesson.Name;

                // Added to both the global sort list and its category list.
                WordListContent.Add(wordListIndex);
                ListOfWords.Add(wordListIndex);
            }
            #endregion Words

            #region Derivatives
            int wordCounter = 0;
            // Derivative elements are taken in groups, with j moved forward inside the body.
            // Elements with empty Greek are skipped and not counted. For elements d0 and d1 with
            // no additional flags, the entry is named D1, reads "d0 - d1" and plays sound D2, and
            // the loop resumes at d2 with the next entry named D3. If d0 is flagged, d1 and d2
            // both join, giving "d0 - d1 - d2" with sounds D2 and D3.
            for (int j = 0; j < CurrentLesson.SelectNodes("derivative").Count; j++)
            {
                if (CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("Greek").InnerText == "")
                {
                    continue;
                }

                wordCounter++;
                GameObject wordListIndex = Object.Instantiate(WordIndexPrefab, transform);
                wordListIndex.SetActive(false);
                WordListIndex wordListIndexVars = wordListIndex.GetComponent<WordListIndex>();

                wordListIndex.name = CurrentLesson.Name + "D" + wordCounter;

                //Put the first word
                wordListIndexVars.English = CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("English").InnerText.Replace("\\n", "\n");
                wordListIndexVars.Greek = CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");
                wordListIndexVars.example = CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("Example").InnerText.Replace("\\n", "\n");

                // Moves to the group's second element; the example text keeps only the first
                // element's.
                j++;
                wordCounter++;

                //If there is additional word put it
                if (j != 0 && CurrentLesson.SelectNodes("derivative")[j - 1].SelectSingleNode("additionalWordAvailable").InnerText == "true")
                {
                    wordListIndexVars.English = wordListIndexVars.English + " - " + CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("English").InnerText.Replace("\\n", "\n");
                    wordListIndexVars.Greek = wordListIndexVars.Greek + " - " + CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");

                    wordListIndexVars.soundNamesToPlay.Add(CurrentLesson.Name + "D" + wordCounter);
                    j++;
                    wordCounter++;
                }

                // Sound names use the counter of each element after the first; the first element's
                // number is the entry's own name.
                wordListIndexVars.soundNamesToPlay.Add(CurrentLesson.Name + "D" + wordCounter);

                //Put the second word
                wordListIndexVars.English = wordListIndexVars.English + " - " + CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("English").InnerText.Replace("\\n", "\n");
                wordListIndexVars.Greek = wordListIndexVars.Greek + " - " + CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");
                //If there is additional word put it
                if (CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("additionalWordAvailable").InnerText == "true")
                {
                    j++;
                    wordCounter++;

                    wordListIndexVars.English = wordListIndexVars.English + " - " + CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("English").InnerText.Replace("\\n", "\n");
                    wordListIndexVars.Greek = wordListIndexVars.Greek + " - " + CurrentLesson.SelectNodes("derivative")[j].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");

                    wordListIndexVars.soundNamesToPlay.Add(CurrentLesson.Name + "D" + wordCounter);
                }

                wordListIndex.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(1, CurrentLesson.Name.Length - 1);

                wordListIndex.GetComponent<WordListIndex>().lessonNumberString = CurrentLesson.Name;

                WordListContent.Add(wordListIndex);
                ListOfDerivatives.Add(wordListIndex);

                //Check if this word is inside the favouriteList
                for (int l = 0; l < favouriteSave.favouriteList.Count; l++)
                {
                    // Derivative favourites are keyed by the joined English text, for example "d0
                    // - d1", not by a single element.
                    if (favouriteSave.favouriteList[l].EnglishWord == wordListIndexVars.English && favouriteSave.favouriteList[l].lesson == CurrentLesson.Name)
                    {
                        wordListIndexVars.favourite.sprite = favouriteOn;
                        wordListIndexVars.isFavourite = true;
                        ListOfFavourites.Add(wordListIndex);
                    }
                }
            }
            #endregion Derivatives

            #region Phrases
            for (int j = 0; j < CurrentLesson.SelectNodes("phrase").Count; j++)
            {
                GameObject wordListIndex = Object.Instantiate(WordIndexPrefab, transform);
                wordListIndex.SetActive(false);
                WordListIndex wordListIndexVars = wordListIndex.GetComponent<WordListIndex>();

                // One entry per phrase element, named lesson plus P plus position.
                wordListIndex.name = CurrentLesson.Name + "P" + (j + 1);

                //Check if this word is inside the favouriteList
                for (int k = 0; k < favouriteSave.favouriteList.Count; k++)
                {
                    // Both sides collapse double newlines, so a key saved with or without blank
                    // lines still matches.
                    if (favouriteSave.favouriteList[k].EnglishWord.Replace("\n\n", "\n") == CurrentLesson.SelectNodes("phrase")[j].SelectSingleNode("English").InnerText.Replace("\\n", "\n").Replace("\n\n", "\n") && favouriteSave.favouriteList[k].lesson == CurrentLesson.Name)
                    {
                        wordListIndexVars.favourite.sprite = favouriteOn;
                        wordListIndexVars.isFavourite = true;
                        ListOfFavourites.Add(wordListIndex);
                    }
                }

                // Phrases also collapse blank lines, so their saved favourite key uses the
                // collapsed text; the load check above collapses both sides, which also matches a
                // key saved by the vocabulary screen.
                wordListIndexVars.English = CurrentLesson.SelectNodes("phrase")[j].SelectSingleNode("English").InnerText.Replace("\\n", "\n").Replace("\n\n", "\n");
                wordListIndexVars.Greek = CurrentLesson.SelectNodes("phrase")[j].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");
                wordListIndexVars.example = CurrentLesson.SelectNodes("phrase")[j].SelectSingleNode("Example").InnerText.Replace("\\n", "\n");

                wordListIndex.GetComponent<WordListIndex>().lessonNumber.text = CurrentLesson.Name.Substring(1, CurrentLesson.Name.Length - 1);

                wordListIndex.GetComponent<WordListIndex>().lessonNumberString = CurrentLesson.Name;

                WordListContent.Add(wordListIndex);
                ListOfPhrases.Add(wordListIndex);
            }
            #endregion
        }

        // Runs once after all lessons are loaded, so the hierarchy order covers every category.
        SortList();
    }

    /// <summary>
    /// Receives the list entry itself (FavouriteClick passes the icon's parent). Toggles its star,
    /// its flag and its membership in ListOfFavourites. On removal, only the first saved key with
    /// the same English text and lesson is deleted. On adding, a new key is always appended. The
    /// visible list is not refreshed here, but the filters pick up the change because they copy
    /// ListOfFavourites again.
    /// </summary>
    public void ChangeFavouriteValue(GameObject currentWordClicked)
    {
        if (currentWordClicked.GetComponentInParent<WordListIndex>().isFavourite)
        {
            currentWordClicked.GetComponent<WordListIndex>().favourite.sprite = favouriteOff;
            currentWordClicked.GetComponentInParent<WordListIndex>().isFavourite = false;

            ListOfFavourites.Remove(currentWordClicked);

            for (int i = 0; i < favouriteSave.favouriteList.Count; i++)
            {
                if (favouriteSave.favouriteList[i].EnglishWord == currentWordClicked.GetComponent<WordListIndex>().English && favouriteSave.favouriteList[i].lesson == currentWordClicked.GetComponent<WordListIndex>().lessonNumberString)
                {
                    favouriteSave.favouriteList.RemoveAt(i);
                    break;
                }
            }
        }
        else
        {
            currentWordClicked.GetComponent<WordListIndex>().favourite.sprite = favouriteOn;
            currentWordClicked.GetComponentInParent<WordListIndex>().isFavourite = true;

            ListOfFavourites.Add(currentWordClicked);

            FavouriteSaveContainer favouriteSaveContainer = new FavouriteSaveContainer();
            favouriteSaveContainer.EnglishWord = currentWordClicked.GetComponent<WordListIndex>().English;
            favouriteSaveContainer.lesson = currentWordClicked.GetComponent<WordListIndex>().lessonNumberString;
            favouriteSave.favouriteList.Add(favouriteSaveContainer);
        }
    }

    private void SortList()
    {
        // OrderBy uses the default string comparer and keeps equal keys in their existing order.
        if(EnglishToGreek)
        {
            WordListContent = WordListContent.OrderBy(s => s.GetComponent<WordListIndex>().English).ToList();
        }
        else
        {
            WordListContent = WordListContent.OrderBy(s => s.GetComponent<WordListIndex>().Greek).ToList();
        }

        // Sibling order of the entries is what the layout shows, so this step makes the sort
        // visible; inactive entries are reordered too.
        for (int i = 0; i < WordListContent.Count; i++)
        {
            WordListContent[i].transform.SetSiblingIndex(i);
        }
    }

    /// <summary>
    /// Rebuilds the working set and redraws it. The caller must have hidden the previous set first,
    /// because only the new set is touched here.
    /// </summary>
    private void SetCurrentSelectedCategoryList()
    {
        if(!isFavouriteOn)
        {
            vocabularyList.SetActive(true);
            starList.SetActive(false);
            starListBtn.image.sprite = starListOff;

            // Re-enables every category button under the vocabulary panel, then disables only the
            // selected one as its highlight.
            foreach (Transform child in vocabularyList.transform)
            {
                if (child.GetComponent<Button>())
                {
                    child.GetComponent<Button>().interactable = true;
                }
            }

            if (selectedCategory == "words")
            {
                wordsButton.interactable = false;
                CurrentSelectedCategoryList = new List<GameObject>(ListOfWords);
            }
            else if (selectedCategory == "phrases")
            {
                phrasesButton.interactable = false;
                CurrentSelectedCategoryList = new List<GameObject>(ListOfPhrases);
            }
            else if (selectedCategory == "derivatives")
            {
                derivativesButton.interactable = false;
                CurrentSelectedCategoryList = new List<GameObject>(ListOfDerivatives);
            }
        }
        else
        {
            vocabularyList.SetActive(false);
            starList.SetActive(true);
            starListBtn.image.sprite = starListOn;

            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        if (EnglishToGreek)
        {
            // The flag shows the language a tap switches to: the Greek flag while English is
            // displayed.
            ChangeLanguageBtn.image.sprite = GreekFlag;
        }
        else
        {
            ChangeLanguageBtn.image.sprite = EnglishFlag;
        }

        // Word.text is filled only for entries in the working set; the search and letter filters
        // read Word.text, so this pass must run before them.
        for (int i = 0; i < CurrentSelectedCategoryList.Count; i++)
        {
            //Change word
            if (EnglishToGreek)
            {
                CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.text = CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().English;
            }
            else
            {
                CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.text = CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Greek;
            }

            // Text that overflows grows both the label and the entry to preferredHeight + 30; for
            // example, a preferred height of 95 in a 60-high label gives 125. Nothing here shrinks
            // an entry.
            if (CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.preferredHeight > CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.rectTransform.rect.height)
            {
                CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.rectTransform.sizeDelta = new Vector2(CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.rectTransform.rect.width, CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.preferredHeight + 30);
                CurrentSelectedCategoryList[i].GetComponent<RectTransform>().sizeDelta = new Vector2(CurrentSelectedCategoryList[i].GetComponent<RectTransform>().rect.width, CurrentSelectedCategoryList[i].GetComponent<WordListIndex>().Word.preferredHeight + 30);
            }
        }

        if(ShowAllWordsClicked)
        {
            ShowAllWords();
        }
        else
        {
            ShowCurrentLessonWords(LessonNumber);
        }
    }

    /// <summary>
    /// Restores the phrases button to normal but keeps it non-interactable while phrases is the
    /// selected category, as its highlight.
    /// </summary>
    public void ShowAllWords()
    {
        if(selectedCategory != "phrases")
        {
            phrasesButton.interactable = true;
        }
        phrasesButton.spriteState = defaultCategoryButtonSpriteState;
        phrasesButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        // Hides the old set before the favourites copy replaces it, otherwise the old entries
        // would stay visible.
        DisableAllChildren();

        if(isFavouriteOn)
        {
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        SearchWord.text = "";
        ClearCurrentClickedWord();

        showAllWordsButton.interactable = false;
        ShowAllWordsClicked = true;

        for(int i = 0; i < CurrentSelectedCategoryList.Count; i++)
        {
            CurrentSelectedCategoryList[i].SetActive(true);
        }
    }

    /// <summary>
    /// Switches the current lesson and shows only that lesson's entries in the working set.
    /// </summary>
    public void ShowCurrentLessonWords(string currentLesson)
    {
        DisableAllChildren();

        if (isFavouriteOn)
        {
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        SearchWord.text = "";
        ClearCurrentClickedWord();
        LessonNumber = currentLesson;

        foreach (GameObject child in CurrentSelectedCategoryList)
        {
            if(child.GetComponent<WordListIndex>().lessonNumberString == currentLesson)
            {
                child.SetActive(true);
            } 
            else
            {
                child.SetActive(false);
            }
        }

        showAllWordsButton.interactable = true;
        ShowAllWordsClicked = false;

        // Lessons without phrases get a grey phrases button; SpriteState is a struct, so the
        // modified copy must be assigned back.
        if (lessonsWithoutPhrases.IndexOf(currentLesson) >= 0 && !ShowAllWordsClicked)
        {
            phrasesButton.interactable = false;
            phrasesButton.GetComponent<Image>().color = new Color32(100, 100, 100, 255);
            UnityEngine.UI.SpriteState ss = phrasesButton.spriteState;
            ss.disabledSprite = ss.highlightedSprite;
            phrasesButton.spriteState = ss;
        }
        else
        {
            // Otherwise the default look returns, with the same rule as ShowAllWords about keeping
            // the selected category non-interactable.
            if (selectedCategory != "phrases")
            {
                phrasesButton.interactable = true;
            } 
            phrasesButton.image.color = new Color32(255, 255, 255, 255);
            phrasesButton.spriteState = defaultCategoryButtonSpriteState;
        }
    }

    /// <summary>
    /// Acts on the current working set only, so every caller runs it before replacing that set.
    /// </summary>
    private void DisableAllChildren()
    {
        foreach (GameObject child in CurrentSelectedCategoryList)
        {
            child.SetActive(false);
        }
    }

    private void ClearCurrentClickedWord()
    {
        myScrollbar.value = 1;
        translation.text = "";
        example.text = "";

        // Clears the highlight through WordListIndex's static instance and stops any sound playing
        // on this object.
        WordListIndex.WordListIndexVars.ResetPreviousClickedWord();
        GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Case-insensitive substring match on the shown text via ToUpper; empty search text matches
    /// every entry of the lesson, or of all lessons once ShowAllWordsClicked is set.
    /// </summary>
    public void SearchWordsFunction()
    {
        DisableAllChildren();

        if (isFavouriteOn)
        {
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        ClearCurrentClickedWord();

        foreach (GameObject child in CurrentSelectedCategoryList)
        {
            if( child.GetComponent<WordListIndex>().Word.text.ToUpper().Contains(SearchWord.text.ToUpper()) && (child.GetComponent<WordListIndex>().lessonNumberString == LessonNumber || ShowAllWordsClicked))
            {
                child.SetActive(true);
            }
            else
            {
                child.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The letter arrives as an upper-case character taken from a button name. Accented Greek
    /// capitals such as Ά count as their plain letter, here Α.
    /// </summary>
    public void ShowWordsStartingFrom(char firstLetterOfWord)
    {
        DisableAllChildren();

        if (isFavouriteOn)
        {
            CurrentSelectedCategoryList = new List<GameObject>(ListOfFavourites);
        }

        SearchWord.text = "";
        ClearCurrentClickedWord();
        // Letter filtering is not "show all", so the show-all button is re-enabled.
        showAllWordsButton.interactable = true;

        foreach (GameObject child in CurrentSelectedCategoryList)
        {
            // Throws if an entry's text is empty; an opening "(...) " is skipped, so "(to) go"
            // files under G.
            char wordFirstLetter = char.ToUpper(child.GetComponent<WordListIndex>().Word.text[0]);
            if (child.GetComponent<WordListIndex>().Word.text[0] == '(')
            {
                wordFirstLetter = char.ToUpper(child.GetComponent<WordListIndex>().Word.text[child.GetComponent<WordListIndex>().Word.text.IndexOf(')') + 2]);
            }
            if ((wordFirstLetter == firstLetterOfWord 
                || (firstLetterOfWord == 'Α' && wordFirstLetter == 'Ά')
                || (firstLetterOfWord == 'Ε' && wordFirstLetter == 'Έ')
                || (firstLetterOfWord == 'Η' && wordFirstLetter == 'Ή')
                || (firstLetterOfWord == 'Ι' && wordFirstLetter == 'Ί')
                || (firstLetterOfWord == 'Ο' && wordFirstLetter == 'Ό')
                || (firstLetterOfWord == 'Υ' && wordFirstLetter == 'Ύ')
                || (firstLetterOfWord == 'Ω' && wordFirstLetter == 'Ώ'))
                 && (child.GetComponent<WordListIndex>().lessonNumberString == LessonNumber || ShowAllWordsClicked))
            {
                child.SetActive(true);
            }
            else
            {
                child.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Flips between favourites and the category view. It hides the old set before
    /// SetCurrentSelectedCategoryList swaps it, then reapplies the search field to the new set.
    /// </summary>
    public void FavouriteClick()
    {
        isFavouriteOn = !isFavouriteOn;
        DisableAllChildren();
        ClearCurrentClickedWord();
        SetCurrentSelectedCategoryList();
        SearchWordsFunction();
    }

    /// <summary>
    /// Swaps the display language, refills every shown text, then sorts again by the new language.
    /// </summary>
    public void ChangeLanguageClick()
    {
        DisableAllChildren();
        ClearCurrentClickedWord();

        EnglishToGreek = !EnglishToGreek;
        SearchWord.text = "";
        SetCurrentSelectedCategoryList();
        SortList();
    }

    /// <summary>
    /// Category names come from the UI buttons; the old set is hidden before the new one is built.
    /// </summary>
    public void SwitchShowingCategory(string category)
    {
        selectedCategory = category;

        DisableAllChildren();
        SetCurrentSelectedCategoryList();
        SearchWord.text = "";
    }

    void OnDestroy()
    {
        // Saves favourites through lib.Storage when the list is destroyed.
        lib.Storage.Instance.SaveData<FavouriteSave>("FavouriteSave", favouriteSave);
    }

}
