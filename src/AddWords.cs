/*
 * Builds the vocabulary screen for one lesson. Start reads that lesson's element from an XML word
 * list and turns each word, phrase and derivative node into a WordContainer row under this object,
 * then sizes the text columns. Rows are kept in one list per tab and in AllWords, whose order
 * (words, then phrases, then non-title derivatives) is what the example popup's index and the
 * saved hasPlayedList rely on. Tab buttons swap the visible list, and play-all walks PlayAllList
 * one row at a time through FindNextWordToPlay, moving to the next tab when the list empties.
 * Favourites and play progress are loaded in Start and written back in OnDestroy.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class AddWords : MonoBehaviour
{
    public string wordlistXMLLoadPath;
    /// <summary>
    /// Static handle to the running instance, assigned in Start, so it is null for anything that
    /// reads it before this object's Start has run.
    /// </summary>
    public static AddWords AddWordsVars;
    /// <summary>
    /// Must equal the name of a child element of the XML root; it also prefixes every row name, so
    /// the third word's row name ends in W3.
    /// </summary>
    public string LessonNumber;
    public XmlNode CurrentLesson;
    public List<GameObject> CurrentActiveList;
    public Button wordsBtn;
    public Button generalWordsBtn;
    public Button phrasesBtn;
    /// <summary>
    /// Width budget shared by the English and Greek columns in SetWordPositions; the Greek cap is
    /// derived from it for each list.
    /// </summary>
    private float totalAvailableWidthForWords = 1350f;
    public float maxAvailableWidthForEnglish = 690f;
    /// <summary>
    /// Overwritten by every SetWordPositions call, so after Start it holds the value computed for
    /// the last list sized, the derivatives.
    /// </summary>
    public float maxAvailableWidthForGreek = 690f;
    /// <summary>
    /// Gap added to the English column width and subtracted from the Greek budget in
    /// SetWordPositions.
    /// </summary>
    [HideInInspector]
    public float space = 20f;
    private Button currentButtonClicked;
    private List<GameObject> Words = new List<GameObject>();
    /// <summary>
    /// Every derivative row, including the "Title" rows built in LoadDerivatives; those titles are
    /// never added to AllWords.
    /// </summary>
    [HideInInspector]
    public List<GameObject> Derivatives = new List<GameObject>();
    private List<GameObject> Phrases = new List<GameObject>();
    /// <summary>
    /// Rows from all three tabs whose XML has spellingTrapIndexes text; SetSpellingTrapsBtnState
    /// enables its button from this lesson-wide list, not from the open tab.
    /// </summary>
    public List<GameObject> SpellingTraps = new List<GameObject>();
    /// <summary>
    /// Rows in load order: words, then phrases, then non-title derivatives. ShowPopUp maps an index
    /// to a tab by these ranges, and hasPlayedList is indexed in parallel.
    /// </summary>
    private List<GameObject> AllWords = new List<GameObject>();
    /// <summary>
    /// Queue of rows still to play; FindNextWordToPlay always plays element 0 and only
    /// RemoveCurrentPlayedSoundFromList takes it off.
    /// </summary>
    public List<GameObject> PlayAllList = new List<GameObject>();
    /// <summary>
    /// One flag per AllWords entry at the same index; loaded from Save in Start, written back in
    /// OnDestroy, and cleared when all are true.
    /// </summary>
    public List<bool> hasPlayedList = new List<bool>();
    public GameObject wordContainerPrefab;
    public GameObject derivativeContainerPrefab;
    public GameObject titlePrefab;
    private XmlDocument xmlDoc;
    private XmlElement baseNode;
    private int nNodes;
    public Sprite favouriteOff;
    public Sprite favouriteOn;
	
    public GameObject examplePopUp;
    /// <summary>
    /// Index into AllWords of the item the popup shows; the popup's next, previous, play and
    /// favourite handlers all read it.
    /// </summary>
    private int currentShowingExampleIndex;

    public Button PlayAllBtn;
    public Button PauseAllBtn;
	public Button StopAllBtn;
	
    public GameObject spellingTrapsPanel;

    public Button spellingTrapsBtn;

    public GameObject rightButtonsPanel;

    /// <summary>
    /// While true, ActivateCurrentListWords keeps PlayAllList instead of clearing it, and
    /// FindNextWordToPlay may move on to another tab.
    /// </summary>
    public bool playAllClicked;

    public lib.VocabularySave Save = new lib.VocabularySave();
    public FavouriteSave favouriteSave = new FavouriteSave();

    public SceneData SD;
    public ActivityData activityData = new ActivityData();

    private void Awake()
    {
        // Either way the same file path under Assets is appended, so the field holds a folder
        // beforehand and the full XML file path afterward, which Start loads.
        wordlistXMLLoadPath = string.IsNullOrEmpty(wordlistXMLLoadPath) ? MainSettings.Instance.DEFAULT_PATH + "/Assets/ILEB1Vocabulary.xml" : wordlistXMLLoadPath + "/Assets/ILEB1Vocabulary.xml";
        if (string.IsNullOrEmpty(LessonNumber))
        {
            // Only filled here when not set in the Inspector; favourite matching below still
            // compares against SaveLoadManager's lessonID directly.
            LessonNumber = SaveLoadManager.Instance.lessonID;
        }
    }

    void Start()
    {

        // SceneData must exist in the scene; its lessonID and sceneID form the save key and its
        // enableSave flag gates saving in OnDestroy.
        SD = (SceneData)FindObjectOfType(typeof(SceneData));
        activityData = SD.activityData;

        // The vocabulary save key is lessonID followed directly by sceneID; OnDestroy writes to
        // the same key.
        SaveLoadManager.Instance.Load<lib.VocabularySave>(SD.lessonID + SD.sceneID, Save);
        SaveLoadManager.Instance.Load<FavouriteSave>("FavouriteSave", favouriteSave);
        // A new list, so edits to hasPlayedList do not reach Save until OnDestroy copies it back.
        hasPlayedList = new List<bool>(Save.hasPlayedList);

        AddWordsVars = this;

        xmlDoc = new XmlDocument();
        xmlDoc.Load(wordlistXMLLoadPath);

        baseNode = xmlDoc.DocumentElement;

        nNodes = baseNode.ChildNodes.Count;

        for (int i = 0; i < nNodes; i++)
        {
            // CurrentLesson must hold the matching node before the Load methods run, since all
            // three read it.
            CurrentLesson = baseNode.ChildNodes[i];

            if (baseNode.ChildNodes[i].Name == LessonNumber)
            {
                // This order fixes AllWords order as words, phrases, derivatives; changing it
                // breaks the index ranges in ShowPopUp and the meaning of saved hasPlayedList
                // entries.
                LoadWords();

                LoadPhrases();

                LoadDerivatives();

                // Opens the first tab that has content, checking words, phrases and derivatives in
                // turn; a lesson with none of them opens no tab.
                if (CurrentLesson.SelectNodes("word").Count != 0)
                {
                    ShowWords();
                    break;
                }
                else if (CurrentLesson.SelectNodes("phrase").Count != 0)
                {
                    ShowPhrases();
                    break;
                }
                else if (CurrentLesson.SelectNodes("derivative").Count != 0)
                {
                    ShowDerivatives();
                    break;
                }

                break;
            }
        }

        // Popup listeners are added once here; their handlers act on the item at
        // currentShowingExampleIndex, which ShowPopUp sets.
        examplePopUp.GetComponentInChildren<examplePopup>().favouriteBtn.GetComponent<Button>().onClick.AddListener(OnPopUpFavouriteClick);

        examplePopUp.GetComponentInChildren<examplePopup>().playBtn.GetComponent<Button>().onClick.AddListener(OnPopUpPlayClick);

        examplePopUp.GetComponentInChildren<examplePopup>().nextWord.onClick.AddListener(OnPopUpNextWordClick);

        examplePopUp.GetComponentInChildren<examplePopup>().previousWord.onClick.AddListener(OnPopUpPreviousWordClick);


        // Runs after all rows exist, so an empty list gets one false per AllWords entry.
        RestoreHasPlayedList();
    }

    /// <summary>
    /// Each word node needs English, Greek, Example and spellingTrapIndexes children. The two
    /// characters backslash and n in the XML text become real line breaks. A lesson with no words
    /// disables the Words tab button.
    /// </summary>
    private void LoadWords()
    {
        if (CurrentLesson.SelectNodes("word").Count == 0)
        {
            wordsBtn.interactable = false;
        }

        for (int i = 0; i < CurrentLesson.SelectNodes("word").Count; i++)
        {
            GameObject wordContainerGO = Instantiate(wordContainerPrefab, transform);
            WordContainer wordContainer = wordContainerGO.GetComponent<WordContainer>();

            // Row names are the lesson name, a category letter (W, P or D) and a 1-based number,
            // the same pattern LoadDerivatives uses for soundNamesToPlay entries.
            wordContainerGO.name = LessonNumber + "W" + (i + 1);

            // Favourites are matched by the English text as shown plus lesson ID, so a change to
            // the English in the XML loses the saved favourite.
            for (int j = 0; j < favouriteSave.favouriteList.Count; j++)
            {
                if (favouriteSave.favouriteList[j].EnglishWord == CurrentLesson.SelectNodes("word")[i].SelectSingleNode("English").InnerText.Replace("\\n", "\n") && favouriteSave.favouriteList[j].lesson == SaveLoadManager.Instance.lessonID)
                {
                    wordContainer.favourite.sprite = favouriteOn;
                    wordContainer.isFavourite = true;
                }
            }

            wordContainer.wordNumber.text = (i + 1).ToString() + ".";
			
            // A non-empty value such as "2,5" is split into the strings "2" and "5" and stored on
            // the row.
            if (CurrentLesson.SelectNodes("word")[i].SelectSingleNode("spellingTrapIndexes").InnerText != "")
            {
                SpellingTraps.Add(wordContainerGO);
                wordContainer.spellingTrapIndexes = CurrentLesson.SelectNodes("word")[i].SelectSingleNode("spellingTrapIndexes").InnerText.Split(',');
            }

            wordContainer.wordEnglish.text = CurrentLesson.SelectNodes("word")[i].SelectSingleNode("English").InnerText.Replace("\\n", "\n");

            wordContainer.wordGreek.text = CurrentLesson.SelectNodes("word")[i].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");

            wordContainer.exampleText = CurrentLesson.SelectNodes("word")[i].SelectSingleNode("Example").InnerText.Replace("\\n", "\n");
					
            AllWords.Add(wordContainerGO);
            Words.Add(wordContainerGO);
        }

        // Gives all word rows shared column widths; see SetWordPositions.
        SetWordPositions(Words);
    }

    /// <summary>
    /// Consumes derivative nodes in groups of two to four, joining the texts with " - ". If the
    /// group's second node has empty Greek text the pair becomes a "Title" row, otherwise a
    /// numbered derivative row. A row can take in more nodes through additionalWordAvailable.
    /// </summary>
    private void LoadDerivatives()
    {
        if (CurrentLesson.SelectNodes("derivative").Count == 0)
        {
            generalWordsBtn.interactable = false;
        }
        else if (CurrentLesson.SelectNodes("derivative").Count == 1)
        {
            // The tab label follows the node count, not the number of rows built.
            generalWordsBtn.GetComponentInChildren<Text>().text = "Derivative";
        }
        else
        {
            generalWordsBtn.GetComponentInChildren<Text>().text = "Derivatives";
        }

        // titleCounter counts the nodes used by title rows (two per title), so i - titleCounter +
        // 1 is a node's 1-based position among non-title nodes; counterForWordNumber is the
        // visible row number.
        int titleCounter = 0;
        int counterForWordNumber = 1;

        // The bound stops one node early because every row also reads the node after i; i also
        // advances inside the body, so each pass consumes a whole group.
        for (int i = 0; i < CurrentLesson.SelectNodes("derivative").Count - 1; i++)
        {
            GameObject derivativeContainerGO = Instantiate(wordContainerPrefab, transform);
            WordContainer derivativeContainer = derivativeContainerGO.GetComponent<WordContainer>();

            derivativeContainer.wordEnglish.text = CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("English").InnerText.Replace("\\n", "\n");
            derivativeContainer.exampleText = CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("Example").InnerText.Replace("\\n", "\n");

            if (CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("Greek").InnerText != "")
            {
                derivativeContainer.wordGreek.text = CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");
            }
            else
            {
                derivativeContainer.wordGreek.text = "";
            }

            // Moves to the group's second node; its Greek text decides between a title row and a
            // derivative row.
            i++;

            if (CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("Greek").InnerText == "")
            {
                // Example: if nodes 0 and 1 form a title, titleCounter becomes 2, and the next row
                // starts at node 2 and is numbered 1.
                titleCounter += 2;

                derivativeContainer.wordEnglish.text += " - " + CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("English").InnerText.Replace("\\n", "\n");

                // Title rows hide their favourite, example and flag images and lose the Button
                // components on both texts, so they cannot be played or opened in the popup.
                derivativeContainer.favourite.GetComponent<Image>().enabled = false;
                derivativeContainer.exampleBtn.GetComponent<Image>().enabled = false;
                derivativeContainer.englishFlagBtn.GetComponent<Image>().enabled = false;
                derivativeContainer.greekFlagBtn.GetComponent<Image>().enabled = false;

                derivativeContainer.wordNumber.text = "";
                derivativeContainer.wordEnglish.rectTransform.sizeDelta = new Vector3(450, derivativeContainer.wordEnglish.rectTransform.rect.height);
                Destroy(derivativeContainer.wordEnglish.GetComponent<Button>());
                Destroy(derivativeContainer.wordGreek.GetComponent<Button>());


                derivativeContainerGO.name = "Title";
            }
            else
            {
                // i is the second node here, so i - titleCounter is the first node's position;
                // with nodes 2 and 3 after one title, the row name ends in D1.
                derivativeContainerGO.name = LessonNumber + "D" + (i - titleCounter);

                // additionalWordAvailable on the first node joins the second node as an extra part
                // and moves i on, so the lines below then handle the third node.
                if (CurrentLesson.SelectNodes("derivative")[i - 1].SelectSingleNode("additionalWordAvailable").InnerText == "true")
                {
                    derivativeContainer.wordEnglish.text += " - " + CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("English").InnerText.Replace("\\n", "\n");
                    derivativeContainer.wordGreek.text += " - " + CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");
                    derivativeContainer.soundNamesToPlay.Add(LessonNumber + "D" + (i - titleCounter + 1));
                    i++;
                }

                // soundNamesToPlay gets one name for each joined node after the first, numbered i
                // - titleCounter + 1; for nodes 2 and 3 after one title that is D2.
                derivativeContainer.soundNamesToPlay.Add(LessonNumber + "D" + (i - titleCounter + 1));

                derivativeContainer.wordEnglish.text += " - " + CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("English").InnerText.Replace("\\n", "\n");
                derivativeContainer.wordGreek.text += " - " + CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");

                // The last joined node can also set additionalWordAvailable and pull in one more
                // node, so a row joins at most four nodes.
                if (CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("additionalWordAvailable").InnerText == "true")
                {
                    i++;
                    derivativeContainer.wordEnglish.text += " - " + CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("English").InnerText.Replace("\\n", "\n");
                    derivativeContainer.wordGreek.text += " - " + CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");
                    derivativeContainer.soundNamesToPlay.Add(LessonNumber + "D" + (i - titleCounter + 1));
                }

                // Derivative favourites are matched against the full joined English text, so
                // editing any joined part loses a saved favourite.
                derivativeContainer.wordNumber.text = counterForWordNumber + ".";
                for (int j = 0; j < favouriteSave.favouriteList.Count; j++)
                {
                    if (favouriteSave.favouriteList[j].EnglishWord == derivativeContainer.wordEnglish.text && favouriteSave.favouriteList[j].lesson == SaveLoadManager.Instance.lessonID)
                    {
                        derivativeContainer.favourite.sprite = favouriteOn;
                        derivativeContainer.isFavourite = true;
                    }
                }
                // Spelling traps are read from the last node joined into the row.
                if (CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("spellingTrapIndexes").InnerText != "")
                {
                    SpellingTraps.Add(derivativeContainer.gameObject);
                    derivativeContainer.spellingTrapIndexes = CurrentLesson.SelectNodes("derivative")[i].SelectSingleNode("spellingTrapIndexes").InnerText.Split(',');
                }

                counterForWordNumber++;
                // Only numbered rows go into AllWords; title rows go only into Derivatives below.
                AllWords.Add(derivativeContainer.gameObject);
            }
            Derivatives.Add(derivativeContainer.gameObject);

        }
        // Title rows carry a WordContainer too, so their widths count in the shared column sizes.
        SetWordPositions(Derivatives);
    }

    /// <summary>
    /// Two-column layout in which even and odd indexes each get their own English and Greek widths,
    /// the widest in that parity. Titles are skipped for the English width but counted for Greek.
    /// Even rows also get a whole-row width of left padding + number width + both column widths +
    /// 60.
    /// </summary>
    private void SetDerivativesPositions()
    {
        float longestWordEnglish = 0;
        float longestWordEnglish1 = 0;
        float longestWordGreek = 0;
        float longestWordGreek1 = 0;

        //Compare Pairs
        for (int i = 0; i < Derivatives.Count; i++)
        {
            if (i % 2 == 0)
            {
                if (Derivatives[i].GetComponent<WordContainer>().wordEnglish.preferredWidth > longestWordEnglish)
                {
                    if (Derivatives[i].name != "Title")
                        longestWordEnglish = Derivatives[i].GetComponent<WordContainer>().wordEnglish.preferredWidth;
                }
                if (Derivatives[i].GetComponent<WordContainer>().wordGreek.preferredWidth > longestWordGreek)
                {
                    longestWordGreek = Derivatives[i].GetComponent<WordContainer>().wordGreek.preferredWidth;
                }
            }
            else
            {
                if (Derivatives[i].GetComponent<WordContainer>().wordEnglish.preferredWidth > longestWordEnglish1)
                {
                    if (Derivatives[i].name != "Title")
                        longestWordEnglish1 = Derivatives[i].GetComponent<WordContainer>().wordEnglish.preferredWidth;
                }
                if (Derivatives[i].GetComponent<WordContainer>().wordGreek.preferredWidth > longestWordGreek1)
                {
                    longestWordGreek1 = Derivatives[i].GetComponent<WordContainer>().wordGreek.preferredWidth;
                }
            }

        }

        //Set Derivatives position
        for (int i = 0; i < Derivatives.Count; i++)
        {
            if (i % 2 == 0)
            {
                if (Derivatives[i].name != "Title")
                {
                    Derivatives[i].GetComponent<WordContainer>().wordEnglish.rectTransform.sizeDelta = new Vector2(longestWordEnglish, Derivatives[i].GetComponent<WordContainer>().wordEnglish.preferredHeight);
                    Derivatives[i].GetComponent<WordContainer>().wordGreek.rectTransform.sizeDelta = new Vector2(longestWordGreek, Derivatives[i].GetComponent<WordContainer>().wordGreek.preferredHeight);
                    // The highlight spans both columns plus 30, with a height delta of 0.
                    Derivatives[i].GetComponent<WordContainer>().highlight.rectTransform.sizeDelta = new Vector2(longestWordEnglish + longestWordGreek + 30, 0);
                }
                Derivatives[i].GetComponent<RectTransform>().sizeDelta = new Vector2(Derivatives[i].GetComponent<HorizontalLayoutGroup>().padding.left + Derivatives[i].GetComponent<WordContainer>().wordNumber.rectTransform.rect.width + longestWordEnglish + longestWordGreek + 60, Derivatives[i].GetComponent<RectTransform>().rect.height);
            }
            else
            {
                if (Derivatives[i].name != "Title")
                {
                    Derivatives[i].GetComponent<WordContainer>().wordEnglish.rectTransform.sizeDelta = new Vector2(longestWordEnglish1, Derivatives[i].GetComponent<WordContainer>().wordEnglish.preferredHeight);
                    Derivatives[i].GetComponent<WordContainer>().wordGreek.rectTransform.sizeDelta = new Vector2(longestWordGreek1, Derivatives[i].GetComponent<WordContainer>().wordGreek.preferredHeight);
                    Derivatives[i].GetComponent<WordContainer>().highlight.rectTransform.sizeDelta = new Vector2(longestWordEnglish1 + longestWordGreek1 + 30, 0);
                }
            }
        }
    }

    /// <summary>
    /// Same steps as LoadWords for phrase nodes, with a bullet in place of a number. With no
    /// phrases the button is disabled, and its disabled sprite is set to its normal sprite with a
    /// dark grey tint, so it looks inactive without other art.
    /// </summary>
    private void LoadPhrases()
    {
        if (CurrentLesson.SelectNodes("phrase").Count == 0)
        {
            phrasesBtn.interactable = false;
            SpriteState spriteState = phrasesBtn.spriteState;
            spriteState.disabledSprite = phrasesBtn.GetComponent<Image>().sprite;
            phrasesBtn.GetComponent<Image>().color = new Color32(0x64, 0x64, 0x64, 0xFF);
            phrasesBtn.spriteState = spriteState;
        }
        else if (CurrentLesson.SelectNodes("phrase").Count == 1)
        {
            phrasesBtn.GetComponentInChildren<Text>().text = "Phrase";
        }
        else
        {
            phrasesBtn.GetComponentInChildren<Text>().text = "Phrases";
        }

        for (int i = 0; i < CurrentLesson.SelectNodes("phrase").Count; i++)
        {
            GameObject phraseContainerGO = Instantiate(wordContainerPrefab, transform);
            WordContainer phraseContainer = phraseContainerGO.GetComponent<WordContainer>();

            phraseContainerGO.name = LessonNumber + "P" + (i + 1);

            for (int j = 0; j < favouriteSave.favouriteList.Count; j++)
            {
                if (favouriteSave.favouriteList[j].EnglishWord == CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("English").InnerText.Replace("\\n", "\n") && favouriteSave.favouriteList[j].lesson == SaveLoadManager.Instance.lessonID)
                {
                    phraseContainer.favourite.sprite = favouriteOn;
                    phraseContainer.isFavourite = true;
                }
            }

            if (CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("spellingTrapIndexes").InnerText != "")
            {
                SpellingTraps.Add(phraseContainerGO);
                phraseContainer.spellingTrapIndexes = CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("spellingTrapIndexes").InnerText.Split(',');
            }

            phraseContainer.wordNumber.text = "•";

            phraseContainer.wordEnglish.text = CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("English").InnerText.Replace("\\n", "\n");

            phraseContainer.wordGreek.text = CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("Greek").InnerText.Replace("\\n", "\n");

            phraseContainer.exampleText = CurrentLesson.SelectNodes("phrase")[i].SelectSingleNode("Example").InnerText.Replace("\\n", "\n");
			
            AllWords.Add(phraseContainerGO);
            Phrases.Add(phraseContainerGO);
        }

        SetWordPositions(Phrases);
    }

    /// <summary>
    /// Gives every row in the list the same column widths. English is the widest preferredWidth
    /// capped at maxAvailableWidthForEnglish, and Greek the widest capped at what English leaves.
    /// Example: widest English 400 gives a Greek cap of 1350 - 400 - 20 = 930, while English at or
    /// above 690 leaves 640. An empty list leaves both widths at 0.
    /// </summary>
    private void SetWordPositions(List<GameObject> List)
    {
        float longestWordEnglish = 0;
        float longestWordGreek = 0;

        foreach (GameObject wordContainerGO in List)
        {
            if (wordContainerGO.GetComponent<WordContainer>() != null && wordContainerGO.GetComponent<WordContainer>().wordEnglish.preferredWidth > longestWordEnglish)
            {
                if (wordContainerGO.GetComponent<WordContainer>().wordEnglish.preferredWidth < maxAvailableWidthForEnglish)
                {
                    longestWordEnglish = wordContainerGO.GetComponent<WordContainer>().wordEnglish.preferredWidth;
                }
                else
                {
                    longestWordEnglish = maxAvailableWidthForEnglish;
                }
            }
        }

        // Long English text therefore narrows the Greek column for the whole list.
        maxAvailableWidthForGreek = totalAvailableWidthForWords - longestWordEnglish - space;

        foreach (GameObject wordContainerGO in List)
        {
            if (wordContainerGO.GetComponent<WordContainer>() != null && wordContainerGO.GetComponent<WordContainer>().wordGreek.preferredWidth > longestWordGreek)
            {
                if (wordContainerGO.GetComponent<WordContainer>().wordGreek.preferredWidth < maxAvailableWidthForGreek)
                {
                    longestWordGreek = wordContainerGO.GetComponent<WordContainer>().wordGreek.preferredWidth;
                }
                else
                {
                    longestWordGreek = maxAvailableWidthForGreek;
                }
            }
        }

        foreach (GameObject wordContainerGO in List)
        {
            if (wordContainerGO.GetComponent<WordContainer>() != null)
            {
                // The English box adds the space gap and the Greek box adds 5; row heights keep
                // their current values.
                wordContainerGO.GetComponent<WordContainer>().wordEnglish.rectTransform.sizeDelta = new Vector2(longestWordEnglish + space, wordContainerGO.GetComponent<WordContainer>().wordEnglish.rectTransform.rect.height);
                wordContainerGO.GetComponent<WordContainer>().wordGreek.rectTransform.sizeDelta = new Vector2(longestWordGreek + 5, wordContainerGO.GetComponent<WordContainer>().wordGreek.rectTransform.rect.height);
            }
        }
    }

    /// <summary>
    /// Each Show method re-enables the previously chosen tab button and disables its own, so the
    /// disabled button marks the open tab.
    /// </summary>
    public void ShowWords()
    {
        EnablePreviousClickedButton();
        currentButtonClicked = wordsBtn;
        wordsBtn.interactable = false;

        CurrentActiveList = Words;
        ActivateCurrentListWords();
    }

    public void ShowDerivatives()
    {
        EnablePreviousClickedButton();
        currentButtonClicked = generalWordsBtn;
        generalWordsBtn.interactable = false;

        CurrentActiveList = Derivatives;
        ActivateCurrentListWords();

        // Reached from FindNextWordToPlay when play-all moves tabs; PlayAllList is empty then, so
        // SetPlayAllList refills it from this tab, and the layout rebuild makes row positions
        // current before FindNextWordToPlay scrolls by them.
        if (playAllClicked)
        {
            //https://forum.unity.com/threads/force-gameobjects-to-reposition-reflow-themselves-after-changing-size.528381/, https://forum.unity.com/threads/force-rebuild-layout-right-after-you-add-child-to-content.386196/,https://forum.unity.com/threads/rebuild-layout-update-ordering-within-a-frame.851312/
            LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
            SetPlayAllList();
            FindNextWordToPlay();
        }
    }

    public void ShowPhrases()
    {
        EnablePreviousClickedButton();
        currentButtonClicked = phrasesBtn;
        phrasesBtn.interactable = false;

        CurrentActiveList = Phrases;
        ActivateCurrentListWords();

        // Same handoff as in ShowDerivatives; ShowWords needs none because play-all never moves
        // back to words.
        if (playAllClicked)
        {
            //https://forum.unity.com/threads/force-gameobjects-to-reposition-reflow-themselves-after-changing-size.528381/, https://forum.unity.com/threads/force-rebuild-layout-right-after-you-add-child-to-content.386196/,https://forum.unity.com/threads/rebuild-layout-update-ordering-within-a-frame.851312/
            LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
            SetPlayAllList();
            FindNextWordToPlay();
        }

    }

    /// <summary>
    /// Stops audio and ends play-all, then switches to the tab holding the item, chosen by its
    /// AllWords index. Example: with 10 words and 4 phrases, indexes 0-9 are words, 10-13 phrases
    /// and 14 onward derivatives.
    /// </summary>
    public void ShowPopUp(GameObject currentWordClicked)
    {
        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();

        EmptyPlayAllList();
        playAllClicked = false;

        currentShowingExampleIndex = AllWords.IndexOf(currentWordClicked);

        if (currentShowingExampleIndex < Words.Count)
        {
            if (CurrentActiveList != Words)
            {
                ShowWords();
            }
        }
        else if (currentShowingExampleIndex < Words.Count + Phrases.Count)
        {
            if (CurrentActiveList != Phrases)
            {
                ShowPhrases();
            }
        }
        else
        {
            if (CurrentActiveList != Derivatives)
            {
                ShowDerivatives();
            }
        }

        // "Previous" is disabled on the first item.
        if (currentShowingExampleIndex == 0)
        {
            examplePopUp.GetComponentInChildren<examplePopup>().previousWord.interactable = false;
        }
        else
        {
            examplePopUp.GetComponentInChildren<examplePopup>().previousWord.interactable = true;
        }

        if (currentShowingExampleIndex == AllWords.Count - 1)
        {
            examplePopUp.GetComponentInChildren<examplePopup>().nextWord.interactable = false;
        }
        else
        {
            examplePopUp.GetComponentInChildren<examplePopup>().nextWord.interactable = true;
        }

        examplePopUp.SetActive(true);

        // Popup text is copied from the row as displayed, including the joined text of derivative
        // rows.
        examplePopUp.GetComponentInChildren<examplePopup>().number.text = currentWordClicked.GetComponent<WordContainer>().wordNumber.text;
        examplePopUp.GetComponentInChildren<examplePopup>().EnglishText.text = currentWordClicked.GetComponent<WordContainer>().wordEnglish.text;
        examplePopUp.GetComponentInChildren<examplePopup>().GreekText.text = currentWordClicked.GetComponent<WordContainer>().wordGreek.text;
        examplePopUp.GetComponentInChildren<examplePopup>().exampleText.text = currentWordClicked.GetComponent<WordContainer>().exampleText;

        if (currentWordClicked.GetComponent<WordContainer>().isFavourite == true)
        {
            examplePopUp.GetComponentInChildren<examplePopup>().favouriteBtn.sprite = favouriteOn;
        }
        else
        {
            examplePopUp.GetComponentInChildren<examplePopup>().favouriteBtn.sprite = favouriteOff;
        }
    }

    /// <summary>
    /// The popup sprite is set from the state before the toggle, so it must be set before
    /// ChangeVocabularyFavouriteValue flips isFavourite.
    /// </summary>
    private void OnPopUpFavouriteClick()
    {
        GameObject currentWordClicked = AllWords[currentShowingExampleIndex];

        if (currentWordClicked.GetComponentInParent<WordContainer>().isFavourite == false)
        {
            examplePopUp.GetComponentInChildren<examplePopup>().favouriteBtn.sprite = favouriteOn;
        }
        else
        {
            examplePopUp.GetComponentInChildren<examplePopup>().favouriteBtn.sprite = favouriteOff;
        }
        ChangeVocabularyFavouriteValue(currentWordClicked);
    }
    private void OnPopUpPlayClick()
    {
        // Plays by invoking the row's English text button, the same path as clicking the word in
        // the list.
        AllWords[currentShowingExampleIndex].GetComponent<WordContainer>().wordEnglish.GetComponent<Button>().onClick.Invoke();
    }
    private void OnPopUpNextWordClick()
    {
        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
        // The ends are guarded by the buttons ShowPopUp disables at the first and last index;
        // ShowPopUp then recomputes the index from the object.
        GameObject currentWordClicked = AllWords[++currentShowingExampleIndex];

        ShowPopUp(currentWordClicked);
    }
    private void OnPopUpPreviousWordClick()
    {
        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
        GameObject currentWordClicked = AllWords[--currentShowingExampleIndex];

        ShowPopUp(currentWordClicked);
    }

    public void ChangeIsFavouriteOn()
    {
        MainSettings.Instance.favouriteIsOn = true;
    }
    /// <summary>
    /// Toggles a row's favourite state and updates favouriteSave in memory; storage is written only
    /// in OnDestroy. Entries are keyed by the row's displayed English text plus SaveLoadManager's
    /// lessonID, and removal drops only the first match.
    /// </summary>
    public void ChangeVocabularyFavouriteValue(GameObject currentWordClicked)
    {
        // GetComponentInParent checks the object itself first, so on a row object it finds the
        // same WordContainer as GetComponent.
        if (currentWordClicked.GetComponentInParent<WordContainer>().isFavourite == true)
        {
            currentWordClicked.GetComponent<WordContainer>().favourite.sprite = favouriteOff;
            currentWordClicked.GetComponentInParent<WordContainer>().isFavourite = false;
            for (int i = 0; i < favouriteSave.favouriteList.Count; i++)
            {
                if (favouriteSave.favouriteList[i].EnglishWord == currentWordClicked.GetComponent<WordContainer>().wordEnglish.text && favouriteSave.favouriteList[i].lesson == SaveLoadManager.Instance.lessonID)
                {
                    favouriteSave.favouriteList.RemoveAt(i);
                    break;
                }
            }
        }
        else
        {
            currentWordClicked.GetComponent<WordContainer>().favourite.sprite = favouriteOn;
            currentWordClicked.GetComponentInParent<WordContainer>().isFavourite = true;

            FavouriteSaveContainer newFavourite = new FavouriteSaveContainer();
            newFavourite.EnglishWord = currentWordClicked.GetComponent<WordContainer>().wordEnglish.text;
            newFavourite.lesson = SaveLoadManager.Instance.lessonID;
            favouriteSave.favouriteList.Add(newFavourite);
        }
    }

    public void TurnOffPlayAll()
    {
        playAllClicked = false;
    }

    public void EnablePreviousClickedButton()
    {
        if (currentButtonClicked != null)
        {
            currentButtonClicked.interactable = true;
        }
    }

    /// <summary>
    /// Advances play-all by one step. It plays the head of PlayAllList and scrolls to it, or, when
    /// the list is empty, opens the next non-empty tab in the order words, phrases, derivatives, or
    /// else ends play-all.
    /// </summary>
    public void FindNextWordToPlay()
    {
        CheckIfAllSoundsHasPlayed();

        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();

        if (PlayAllList.Count != 0)
        {
            PlayAllList[0].GetComponent<WordContainer>().wordEnglish.GetComponent<Button>().onClick.Invoke();

            // Scrolls only when the row lies more than half the parent's height from the top.
            // Example: row at y -900 with height 100 in content 2000 high gives 1 - 1000/2000 =
            // 0.5.
            if (Mathf.Abs(PlayAllList[0].gameObject.transform.localPosition.y) > gameObject.transform.parent.GetComponent<RectTransform>().rect.height / 2)
            {
                gameObject.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1 - ((Mathf.Abs(PlayAllList[0].gameObject.transform.localPosition.y) + PlayAllList[0].gameObject.GetComponent<RectTransform>().rect.height) / gameObject.transform.GetComponent<RectTransform>().rect.height);
            }
        }
        else
        {
            // Words move on to phrases, or straight to derivatives when there are no phrases;
            // finishing derivatives, or any call outside play-all, restores the idle controls.
            if (playAllClicked && CurrentActiveList == Words && Phrases.Count != 0)
            {
                ShowPhrases();
            }
            else if (playAllClicked && CurrentActiveList == Phrases && Derivatives.Count != 0)
            {
                ShowDerivatives();
            }
            else if (playAllClicked && CurrentActiveList == Words && Derivatives.Count != 0)
            {
                ShowDerivatives();
            }
            else
            {
                playAllClicked = false;
                EnablePlayAllButton();
            }
        }
    }

    public void RemoveCurrentPlayedSoundFromList()
    {
        if (PlayAllList.Count != 0)
        {
            // Only the head is removed, matching FindNextWordToPlay, which always plays element 0.
            PlayAllList.RemoveAt(0);
        }
    }

    public void EmptyPlayAllList()
    {
        PlayAllList.Clear();
        EnablePlayAllButton();
    }

    /// <summary>
    /// An empty hasPlayedList counts as all played. When every flag is true, it counts one attempt,
    /// marks the activity complete and clears the flags so the next full pass counts again.
    /// </summary>
    private void CheckIfAllSoundsHasPlayed()
    {
        bool flag = true;
        foreach (bool hasPlayed in hasPlayedList)
        {
            if (hasPlayed == false)
            {
                flag = false;
                break;
            }
        }

        if (flag == true)
        {
            for (int i = 0; i < hasPlayedList.Count; i++)
            {
                hasPlayedList[i] = false;
            }

            activityData.attempts++;
            activityData.isCompleted = true;
        }
    }

    /// <summary>
    /// Marks by position in AllWords, so title rows and other objects not in AllWords change
    /// nothing; hasPlayedList must be at least as long as AllWords.
    /// </summary>
    public void SetCurrentWordHasPlayed(GameObject currentPlayedWord)
    {
        for (int i = 0; i < AllWords.Count; i++)
        {
            if (currentPlayedWord == AllWords[i])
            {
                hasPlayedList[i] = true;
            }
        }
    }

    /// <summary>
    /// Fills only an empty list; a list loaded from the save keeps its saved length and values.
    /// </summary>
    private void RestoreHasPlayedList()
    {
        if (hasPlayedList.Count == 0)
        {
            for (int i = 0; i < AllWords.Count; i++)
            {
                hasPlayedList.Add(false);
            }
        }
    }

    /// <summary>
    /// Idle state of the play controls: Play shown, Pause hidden, Stop disabled.
    /// </summary>
    private void EnablePlayAllButton()
    {
        PlayAllBtn.gameObject.SetActive(true);
        StopAllBtn.interactable = false;
        PauseAllBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Keeping a non-empty PlayAllList lets a paused run continue where it stopped instead of
    /// restarting the tab.
    /// </summary>
    public void SetPlayAllList()
    {
        playAllClicked = true;
        gameObject.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

        if (PlayAllList.Count == 0)
        {
            // A new list, so the removals below and RemoveCurrentPlayedSoundFromList leave
            // CurrentActiveList intact.
            PlayAllList = new List<GameObject>(CurrentActiveList);

            if (CurrentActiveList == Derivatives)
            {
                // Drops derivative rows with empty Greek text; walking backwards keeps index i
                // pointing at the same row in both lists, which start in the same order.
                for (int i = CurrentActiveList.Count - 1; i >= 0; i--)
                {
                    if (CurrentActiveList[i].GetComponent<WordContainer>().wordGreek.text == "")
                    {
                        PlayAllList.RemoveAt(i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops any playing word or spelling trap and scrolls to the top. It then hides every child of
    /// this object, which includes all three tabs' rows, and shows only CurrentActiveList.
    /// </summary>
    private void ActivateCurrentListWords()
    {
        if (SpellingTrapsScript.Instance)
        {
            SpellingTrapsScript.Instance.ResetPreviousPlayingSpellingTrap();
        }

        gameObject.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

        SetSpellingTrapsBtnState();

        rightButtonsPanel.SetActive(true);

        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();

        // While play-all runs, its queue must survive the tab switch so the Show methods can
        // continue or refill it.
        if (!playAllClicked)
        {
            EmptyPlayAllList();
        }

        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }

        foreach (GameObject wordGO in CurrentActiveList)
        {
            wordGO.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Hides the spelling traps panel on every tab switch; the button state follows SpellingTraps
    /// for the whole lesson.
    /// </summary>
    private void SetSpellingTrapsBtnState()
    {
        spellingTrapsPanel.SetActive(false);

        if (SpellingTraps.Count == 0)
        {
            spellingTrapsBtn.interactable = false;
        }
        else
        {
            spellingTrapsBtn.interactable = true;
        }
    }

    /// <summary>
    /// Progress is saved under the key used in Start only when SceneData allows it; favourites are
    /// written every time, through lib.Storage.
    /// </summary>
    private void OnDestroy()
    {
        Save.hasPlayedList = new List<bool>(hasPlayedList);
        if (SD.enableSave)
        {
            SaveLoadManager.Instance.Save<lib.VocabularySave>(SD.lessonID + SD.sceneID, Save);
        }
        lib.Storage.Instance.SaveData<FavouriteSave>("FavouriteSave", favouriteSave);
    }

}
