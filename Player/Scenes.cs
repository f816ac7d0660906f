/*
 * Builds each scene's objects in code and wires their scripts. Register maps each scene name to a
 * builder method in Engine.Scenes and gives AssetBundle a factory for the AudioClipsContainer. The
 * builders are made of small helpers (Go, Label, Picture, Btn, Prefab) that create named
 * GameObjects under a parent, so the names chosen here become the paths Host.Find resolves. Each
 * scene builder starts from a Canvas root, fills the public fields the scripts read, adds onClick
 * listeners, and uses Set for non-public fields. Prefabs and hidden panels are created inactive,
 * so Host.Show leaves them out.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using lib;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The scenes, built in code as the editor's scene files would hold them: what the scripts look
    /// up or get in the inspector, wired as the inspector would wire it. Prefabs are kept under an
    /// inactive holder.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.Scenes["LessonMenu"] = LessonMenu;
            Engine.Scenes["Vocabulary"] = Vocabulary;
            Engine.Scenes["WordList"] = WordList;
            Engine.Scenes["Act4"] = Act4;
            Engine.Scenes["Act5"] = Act5;
            Engine.Scenes["Act6"] = Act6;
            Engine.Scenes["IrregularVerbs"] = IrregularVerbs;
            // AudioClipsContainer is passed as a method group, so the XML is read only when that
            // delegate is invoked.
            AssetBundle.Register(MainSettings.Instance.DEFAULT_PATH + "/Assets/assets", "AudioClipsContainer", AudioClipsContainer);
        }

        // Helpers

        static GameObject Go(string name, Transform parent = null, bool active = true)
        {
            // SetActive sets only this object's own flag. A child created active under an inactive
            // parent is activeSelf but not activeInHierarchy, which Host.Refusal reports as
            // inactive.
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Every call creates its own inactive "Prefabs" root holding just this one prefab, so
        /// WordList, with three prefabs, gets three "Prefabs" roots.
        /// </summary>
        static GameObject Prefab(string name) => Go(name, Go("Prefabs", null, false).transform);

        static GameObject PrefabButton(string name)
        {
            // Gives an Image, a Button and an empty "Text" child, the same shape Btn builds.
            GameObject button = Prefab(name);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            Label("Text", button.transform);
            return button;
        }

        static Text Label(string name, Transform parent, string text = "")
        {
            Text label = Go(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static Image Picture(string name, Transform parent, string sprite = null, bool active = true)
        {
            Image image = Go(name, parent, active).AddComponent<Image>();
            // A Sprite is made from the name only when one is given; otherwise no sprite is set
            // and Show prints no <name>.
            if (sprite != null) image.sprite = new Sprite(sprite);
            return image;
        }

        static Button Btn(string name, Transform parent, string label = null, UnityAction onClick = null, bool active = true)
        {
            // Built on a Picture with no sprite, so the Image comes before the Button on the
            // object. The active flag passes through to Go.
            Button button = Picture(name, parent, null, active).gameObject.AddComponent<Button>();
            // The caption child is always named "Text", so a caption is reached at a path like
            // "CheckBtn/Text".
            if (label != null) Label("Text", button.transform, label);
            // A listener added here runs before any the caller adds later, as UnityEvent invokes
            // listeners in the order they were added.
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>A private [SerializeField], as the inspector sets it.</summary>
        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

        static T Loader<T>(Button button, string scene) where T : Component, new()
        {
            // The SceneLoader goes on before T on the same object. T is returned so the caller can
            // set its own fields, as LessonMenu does with doneSprite.
            button.gameObject.AddComponent<SceneLoader>().sceneName = scene;
            return button.gameObject.AddComponent<T>();
        }

        static void Data(bool isActivity)
        {
            // Adds one "SceneData" root per call. Vocabulary and the activities pass true and
            // WordList passes false; LessonMenu and IrregularVerbs make none.
            Go("SceneData").AddComponent<SceneData>().activityData.isActivity = isActivity;
        }

        /// <summary>An IrregularButton ahead of its Button, with a SceneLoader to IrregularVerbs.</summary>
        static void Irregular(Transform parent, bool backToAct)
        {
            GameObject go = Go("IrregularBtn", parent);
            // backToAct is true when called from Activity and false from LessonMenu.
            go.AddComponent<IrregularButton>().backToAct = backToAct;
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            go.AddComponent<SceneLoader>().sceneName = "IrregularVerbs";
            Label("Text", go.transform, "Irregular verbs");
        }

        /// <summary>The AudioClipsContainer of bundle Assets/assets: one silent clip for each word,
        /// phrase and derivative entry of the vocabulary file, named as the scripts name them.</summary>
        static Object AudioClipsContainer()
        {
            GameObject container = Prefab("AudioClipsContainer");
            XmlDocument xml = new XmlDocument();
            // XmlDocument.Load throws if the file is missing. Each child of the root element is
            // treated as a lesson, and its element name becomes the clip prefix.
            xml.Load(MainSettings.Instance.DEFAULT_PATH + "/Assets/ILEB1Vocabulary.xml");
            foreach (XmlNode lesson in xml.DocumentElement.ChildNodes)
            {
                int words = lesson.SelectNodes("word").Count, phrases = lesson.SelectNodes("phrase").Count;
                // Derivatives with empty Greek text are not counted. A derivative with no Greek
                // child makes SelectSingleNode return null, and reading InnerText then throws.
                int derivatives = lesson.SelectNodes("derivative").Cast<XmlNode>().Count(d => d.SelectSingleNode("Greek").InnerText != "");
                // Names come from counts, not positions. A lesson "L1" with 2 words, 1 phrase and
                // 3 derivatives, of which 1 has Greek text, gives L1W1, L1W2, L1P1 and L1D1, each
                // a one-second clip.
                foreach (string name in Enumerable.Range(1, words).Select(i => "W" + i).Concat(Enumerable.Range(1, phrases).Select(i => "P" + i)).Concat(Enumerable.Range(1, derivatives).Select(i => "D" + i)))
                    Go(lesson.Name + name, container.transform).AddComponent<AudioSource>().clip = new AudioClip(lesson.Name + name, 1f);
            }
            return container;
        }

        // Scenes

        static void LessonMenu()
        {
            Transform canvas = Go("Canvas").transform;
            // Each name yields a button such as "VocabularyBtn", captioned "Vocabulary", whose
            // SceneLoader names that scene.
            foreach (string scene in new[] { "Vocabulary", "WordList", "Act4", "Act5", "Act6" })
            {
                Button button = Btn(scene + "Btn", canvas, scene);
                // Set after Btn, which created the Image without a sprite.
                button.image.sprite = new Sprite("Normal");
                // CheckActivityState sits after the SceneLoader and gets the "Done" sprite.
                Loader<CheckActivityState>(button, scene).doneSprite = new Sprite("Done");
            }
            Irregular(canvas, false);
        }

        static void IrregularVerbs()
        {
            Transform canvas = Go("Canvas").transform;
            Label("Title", canvas, "Irregular verbs");
            Label("Verbs", canvas, "be - was/were - been\ngo - went - gone\nwrite - wrote - written");
            // BackBtn is a Picture carrying BackIrregular and has no Button component.
            Picture("BackBtn", canvas, "Back").gameObject.AddComponent<BackIrregular>();
        }

        static void Vocabulary()
        {
            Transform canvas = Go("Canvas").transform;
            Data(true);
            Go("FindAndPlayClip", canvas).AddComponent<FindAndPlayClip>();
            AudioSource audio = Go("Audio", canvas).AddComponent<AudioSource>();
            // Scroll is a child of Audio, so the word list lives at Canvas/Audio/Scroll/Words.
            GameObject scroll = Go("Scroll", audio.transform);
            scroll.AddComponent<ScrollRect>();
            ((RectTransform)scroll.transform).sizeDelta = new Vector2(1400, 800);
            // This Words object later becomes WordsContainer for PlayAll and ShowHideAllEnglish.
            AddWords addWords = Go("Words", scroll.transform).AddComponent<AddWords>();
            addWords.favouriteOff = new Sprite("StarOff");
            addWords.favouriteOn = new Sprite("StarOn");

            Transform tabs = Go("Tabs", canvas).transform;
            addWords.wordsBtn = Btn("WordsBtn", tabs, "Words", addWords.ShowWords);
            addWords.phrasesBtn = Btn("PhrasesBtn", tabs, "Phrases", addWords.ShowPhrases);
            // The derivatives tab is stored in generalWordsBtn.
            addWords.generalWordsBtn = Btn("DerivativesBtn", tabs, "Derivatives", addWords.ShowDerivatives);

            Transform right = Go("RightButtons", canvas).transform;
            addWords.rightButtonsPanel = right.gameObject;
            // Play all gets no listener here; its only script is the PlayAll added below.
            addWords.PlayAllBtn = Btn("PlayAllBtn", right, "Play all");
            // Pause starts inactive, so Show omits it until it is activated.
            addWords.PauseAllBtn = Btn("PauseAllBtn", right, "Pause", addWords.TurnOffPlayAll, false);
            // Stop starts non-interactable, so Show prints "[off]". Its click runs TurnOffPlayAll,
            // then EmptyPlayAllList, then PauseAllPlayingSounds, in the order the three listeners
            // are added.
            addWords.StopAllBtn = Btn("StopAllBtn", right, "Stop", addWords.TurnOffPlayAll);
            addWords.StopAllBtn.interactable = false;
            addWords.StopAllBtn.onClick.AddListener(addWords.EmptyPlayAllList);
            // The next line hands PlayAll the words container and the stop and pause buttons.
            PlayAll playAll = addWords.PlayAllBtn.gameObject.AddComponent<PlayAll>();
            (playAll.WordsContainer, playAll.StopAllBtn, playAll.PauseAllBtn) = (addWords.gameObject, addWords.StopAllBtn, addWords.PauseAllBtn);
            PauseAllBtn pauseAll = addWords.PauseAllBtn.gameObject.AddComponent<PauseAllBtn>();
            (pauseAll.PlayAllBtn, pauseAll.StopAllBtn) = (addWords.PlayAllBtn, addWords.StopAllBtn);
            addWords.StopAllBtn.onClick.AddListener(pauseAll.PauseAllPlayingSounds);
            Btn("ShowHideEnglishBtn", right, "English").gameObject.AddComponent<ShowHideAllEnglish>().WordsContainer = addWords.gameObject;
            Btn("ShowHideGreekBtn", right, "Greek").gameObject.AddComponent<ShowHideAllGreek>();
            // The favourites button both calls ChangeIsFavouriteOn and carries a SceneLoader to
            // WordList.
            Btn("FavouritesBtn", right, "Favourites", addWords.ChangeIsFavouriteOn).gameObject.AddComponent<SceneLoader>().sceneName = "WordList";
            addWords.spellingTrapsBtn = Btn("SpellingTrapsBtn", right, "Spelling traps");
            Btn("MenuBtn", canvas, "Menu").gameObject.AddComponent<SceneLoader>().sceneName = "LessonMenu";

            // The example pop-up.
            GameObject popUp = Go("ExamplePopUp", canvas, false);
            // The pop-up starts inactive. favouriteBtn and playBtn receive the buttons' Images,
            // not their Buttons.
            examplePopup example = popUp.AddComponent<examplePopup>();
            addWords.examplePopUp = popUp;
            example.number = Label("Number", popUp.transform);
            example.EnglishText = Label("English", popUp.transform);
            example.GreekText = Label("Greek", popUp.transform);
            example.exampleText = Label("Example", popUp.transform);
            example.favouriteBtn = Btn("FavouriteBtn", popUp.transform).image;
            example.playBtn = Btn("PlayBtn", popUp.transform, "Play").image;
            example.previousWord = Btn("PreviousBtn", popUp.transform, "Previous");
            example.nextWord = Btn("NextBtn", popUp.transform, "Next");
            // CloseBtn closes the pop-up through OnPopUpClick, which is given popUp.
            Btn("CloseBtn", popUp.transform, "Close").gameObject.AddComponent<OnPopUpClick>().popUpPanel = popUp;

            // The spelling traps share this scene's Audio source.
            SpellingTraps(canvas, addWords, audio);

            // The row prefab.
            GameObject row = Prefab("Row");
            // WordContainer sits on the row root with a HorizontalLayoutGroup, and its fields
            // point at the row's children.
            WordContainer container = row.AddComponent<WordContainer>();
            row.AddComponent<HorizontalLayoutGroup>();
            ((RectTransform)row.transform).sizeDelta = new Vector2(1400, 60);
            container.wordNumber = Label("Number", row.transform);
            container.wordEnglish = Label("English", row.transform);
            // The English label doubles as a button with PlayOneWord; the Greek label gets a
            // Button only.
            container.wordEnglish.gameObject.AddComponent<Button>();
            container.wordEnglish.gameObject.AddComponent<PlayOneWord>();
            container.wordGreek = Label("Greek", row.transform);
            container.wordGreek.gameObject.AddComponent<Button>();
            container.favourite = Btn("Star", row.transform).image;
            // The star starts with the very Sprite object held in addWords.favouriteOff.
            container.favourite.sprite = addWords.favouriteOff;
            container.exampleBtn = Btn("ExampleBtn", row.transform);
            container.exampleBtn.image.sprite = new Sprite("Example");
            container.exampleBtn.gameObject.AddComponent<ExampleBtnOnClick>();
            container.englishFlagBtn = Btn("EnglishFlag", row.transform);
            container.englishFlagBtn.image.sprite = new Sprite("EnglishFlag");
            // Each flag's ShowHideText targets the label in its own row.
            container.englishFlagBtn.gameObject.AddComponent<ShowHideText>().TextToShowHide = container.wordEnglish;
            container.greekFlagBtn = Btn("GreekFlag", row.transform);
            container.greekFlagBtn.image.sprite = new Sprite("GreekFlag");
            container.greekFlagBtn.gameObject.AddComponent<ShowHideText>().TextToShowHide = container.wordGreek;
            // Highlight starts inactive.
            container.highlight = Picture("Highlight", row.transform, "Highlight", false);
            // One prefab serves both words and derivatives.
            addWords.wordContainerPrefab = addWords.derivativeContainerPrefab = row;
        }

        /// <summary>The spelling-traps panel and the info panels beside it, in the Vocabulary scene.</summary>
        static void SpellingTraps(Transform canvas, AddWords addWords, AudioSource audio)
        {
            // The panel starts inactive. It is opened by the listener on the next lines and closed
            // by CloseBtn, and both lambdas capture panel.
            GameObject panel = Go("SpellingTrapsPanel", canvas, false);
            addWords.spellingTrapsPanel = panel;
            addWords.spellingTrapsBtn.onClick.AddListener(() => panel.SetActive(true));
            SpellingTrapsScript traps = panel.AddComponent<SpellingTrapsScript>();
            traps.audioSource = audio;
            SpellingTrapsContainer container = Go("Container", panel.transform).AddComponent<SpellingTrapsContainer>();
            traps.container = container;
            container.Word = Label("Word", container.transform);
            container.WordGreek = Label("WordGreek", container.transform);
            // answersParent is an empty holder inside the container.
            traps.answersParent = Go("Answers", container.transform).transform;
            container.playBtn = Btn("PlayBtn", container.transform, "Play");
            container.checkBtn = Btn("CheckBtn", container.transform, "Check");
            container.tryAgainBtn = Btn("TryAgainBtn", container.transform, "Try again");
            container.correct = Picture("Correct", container.transform, "Correct");
            container.wrong = Picture("Wrong", container.transform, "Wrong");
            traps.previousBtn = Btn("PreviousBtn", panel.transform, "Previous");
            traps.nextBtn = Btn("NextBtn", panel.transform, "Next");
            Btn("CloseBtn", panel.transform, "Close", () => panel.SetActive(false));

            // The answer-field prefab keeps Text, InputField and OnValueChange on one object.
            GameObject field = Prefab("AnswerField");
            field.AddComponent<Text>();
            field.AddComponent<InputField>();
            field.AddComponent<OnValueChange>();
            traps.answerFieldPrefab = field;

            // Each info panel's first child is its collapsible part, which the info scripts hide.
            GameObject info = Go("Info", canvas);
            Go("Details", info.transform);
            Label("InfoText", info.transform, "Tap a word to hear it.");
            // SpellingInfo starts hidden while Info shows. OpenSpellingInfo sits inside Info and
            // CloseSpellingInfo inside SpellingInfo, and both get both panels.
            GameObject spellingInfo = Go("SpellingInfo", canvas, false);
            Go("Details", spellingInfo.transform);
            Label("SpellingInfoText", spellingInfo.transform, "Spelling traps are letters that are easy to get wrong.");
            // The bubble button is a Picture with no Button component. Its InfoButtonSpelling is
            // handed to OpenSpellingInfo.
            GameObject bubbleButton = Picture("SpellingBubbleBtn", canvas, "Info").gameObject;
            InfoButtonSpelling infoButton = bubbleButton.AddComponent<InfoButtonSpelling>();
            Label("Bubble", bubbleButton.transform, "Fill in the missing letters.");
            OpenSpellingInfo open = Picture("SpellingInfoBtn", info.transform, "Info").gameObject.AddComponent<OpenSpellingInfo>();
            (open.info, open.infoSpelling, open.infoButtonSpelling) = (info, spellingInfo, infoButton);
            CloseSpellingInfo close = Picture("BackBtn", spellingInfo.transform, "Back").gameObject.AddComponent<CloseSpellingInfo>();
            (close.info, close.infoSpelling) = (info, spellingInfo);
        }

        static void WordList()
        {
            Transform canvas = Go("Canvas").transform;
            Data(false);
            GameObject scroll = Go("Scroll", canvas);
            scroll.AddComponent<ScrollRect>();
            GameObject entries = Go("Entries", scroll.transform);
            // The AudioSource and AddWordsWordList share the Entries object.
            entries.AddComponent<AudioSource>();
            AddWordsWordList list = entries.AddComponent<AddWordsWordList>();
            // The Scrollbar is a sibling of Scroll under Canvas, not inside it.
            list.myScrollbar = Go("Scrollbar", canvas).AddComponent<Scrollbar>();
            list.translation = Label("Translation", canvas);
            list.example = Label("Example", canvas);
            (list.favouriteOff, list.favouriteOn) = (new Sprite("StarOff"), new Sprite("StarOn"));
            (list.GreekFlag, list.EnglishFlag) = (new Sprite("GreekFlag"), new Sprite("EnglishFlag"));
            (list.starListOn, list.starListOff) = (new Sprite("StarListOn"), new Sprite("StarListOff"));

            list.vocabularyList = Go("VocabularyList", canvas);
            // The category buttons pass the lower-case names "words", "phrases" and "derivatives".
            list.wordsButton = Btn("WordsBtn", list.vocabularyList.transform, "Words", () => list.SwitchShowingCategory("words"));
            list.phrasesButton = Btn("PhrasesBtn", list.vocabularyList.transform, "Phrases", () => list.SwitchShowingCategory("phrases"));
            list.derivativesButton = Btn("DerivativesBtn", list.vocabularyList.transform, "Derivatives", () => list.SwitchShowingCategory("derivatives"));
            list.starList = Go("StarList", canvas);
            Label("Text", list.starList.transform, "Favourites");
            // These two buttons have no caption, so Show prints only their names.
            list.starListBtn = Btn("StarListBtn", canvas, null, list.FavouriteClick);
            list.ChangeLanguageBtn = Btn("ChangeLanguageBtn", canvas, null, list.ChangeLanguageClick);
            list.showAllWordsButton = Btn("ShowAllWordsBtn", canvas, "All lessons", list.ShowAllWords);
            list.SearchWord = Go("SearchWord", canvas).AddComponent<InputField>();
            // The listener drops the typed text and calls SearchWordsFunction with no argument.
            list.SearchWord.onValueChanged.AddListener(text => list.SearchWordsFunction());

            // The lesson and letter panels start hidden and are opened by their buttons. Each
            // panel's script gets its own button prefab.
            GameObject lessonPanel = Go("LessonPanel", canvas, false);
            Btn("LessonsBtn", canvas, "Lessons", () => lessonPanel.SetActive(true));
            GameObject lessonButton = PrefabButton("LessonButton");
            lessonButton.AddComponent<ChooseLesson>();
            lessonPanel.AddComponent<ChooseLessonPanel>().ChooseLessonButton = lessonButton;

            GameObject letterPanel = Go("LetterPanel", canvas, false);
            Btn("LettersBtn", canvas, "A-Z", () => letterPanel.SetActive(true));
            GameObject letterButton = PrefabButton("LetterButton");
            letterButton.AddComponent<ChooseLetterButton>();
            letterPanel.AddComponent<ChooseLetterPanel>().ChooseLetterButton = letterButton;

            Btn("BackBtn", canvas, "Back").gameObject.AddComponent<ToBack>();

            // The Entry prefab is 600 wide with a 500-wide Word label. Its FavouriteClick sits on
            // the Star Image, and highlight is stored as a GameObject, unlike the Image in
            // Vocabulary's row.
            GameObject entry = Prefab("Entry");
            WordListIndex index = entry.AddComponent<WordListIndex>();
            ((RectTransform)entry.transform).sizeDelta = new Vector2(600, 40);
            index.Word = Label("Word", entry.transform);
            ((RectTransform)index.Word.transform).sizeDelta = new Vector2(500, 40);
            index.lessonNumber = Label("LessonNumber", entry.transform);
            index.favourite = Picture("Star", entry.transform, "StarOff");
            index.favourite.gameObject.AddComponent<FavouriteClick>();
            index.highlight = Picture("Highlight", entry.transform, "Highlight", false).gameObject;
            list.WordIndexPrefab = entry;
        }

        /// <summary>The parts that every activity has: SceneData, check and restart, irregular verbs, menu.</summary>
        static Transform Activity(out Button check, out Button restart)
        {
            // Both out parameters are set before the return, so callers can wire the check and
            // restart buttons.
            Transform canvas = Go("Canvas").transform;
            Data(true);
            check = Btn("CheckBtn", canvas, "Check");
            restart = Btn("RestartBtn", canvas, "Restart");
            // true, because this irregular-verbs button leaves from an activity.
            Irregular(canvas, true);
            Btn("MenuBtn", canvas, "Menu").gameObject.AddComponent<SceneLoader>().sceneName = "LessonMenu";
            return canvas;
        }

        static void Act4()
        {
            Transform canvas = Activity(out Button check, out Button restart);
            MultipleChoiceData data = Go("Data").AddComponent<MultipleChoiceData>();
            // "_" marks each blank; the second question has two.
            data.questions = new[]
            {
                "My best _ lives next door.",
                "She _ to school and _ home by bus.",
                "Look at the clouds!\n_ going to rain.",
                "They _ football every Sunday.",
            };
            // Each string holds the options for the question at the same index, separated by "#";
            // " ... " joins the words for two blanks within one option.
            data.answers = new[]
            {
                "friend#friends#friendly",
                "goes ... comes#go ... come#going ... coming#went ... comes",
                "It's#Its#It#Is",
                "play#plays#playing#played",
            };
            GameObject audio = Go("Audio", canvas);
            audio.AddComponent<AudioSource>();
            audio.AddComponent<SoundClipPlayer>();

            MainManager manager = Go("MainManager", canvas).AddComponent<MainManager>();
            manager.QuestionPanel = Go("QuestionPanel", canvas);
            manager.QuestionText = Label("QuestionText", manager.QuestionPanel.transform);
            manager.QuestionText.rectTransform.sizeDelta = new Vector2(600, 40);
            // Number and Answers are set through Set, by field name.
            Set(manager, "Number", Label("Number", manager.QuestionPanel.transform));
            manager.AnswersPanel = Go("AnswersPanel", canvas);
            // Passing "" rather than null still creates a "Text" child, empty, on each of
            // AnswerBtn1 to AnswerBtn4.
            Button[] answers = Enumerable.Range(1, 4).Select(i => Btn("AnswerBtn" + i, manager.AnswersPanel.transform, "")).ToArray();
            foreach (Button answer in answers) answer.gameObject.AddComponent<OnAnswerClickScript>().clickSound = new AudioClip("Click", 0.5f);
            Set(manager, "Answers", answers);
            manager.scoreText = Label("Score", canvas);
            manager.navigationPanel = Go("NavigationPanel", canvas);
            // The navigation prefab has its own inactive "Prefabs" root.
            manager.navigationButtonPrefab = PrefabButton("NavigationBtn");
            (manager.checkAllBtn, manager.restartBtn) = (check, restart);
            (manager.normalSprite, manager.selectedSprite, manager.correctSprite, manager.wrongSprite) = (new Sprite("Normal"), new Sprite("Selected"), new Sprite("Correct"), new Sprite("Wrong"));
            (manager.normalNavigationImage, manager.correctNavigationImage, manager.wrongNavigationImage) = (new Sprite("Normal"), new Sprite("Correct"), new Sprite("Wrong"));
            (manager.checkSound, manager.restartSound, manager.switchSound) = (new AudioClip("Check", 0.5f), new AudioClip("Restart", 0.5f), new AudioClip("Switch", 0.5f));

            // Next activity starts non-interactable and carries a SceneLoader to Act5 plus
            // NextActivityButton.
            Button next = Btn("NextActivityBtn", canvas, "Next activity");
            next.interactable = false;
            Loader<NextActivityButton>(next, "Act5");
        }

        /// <summary>A word to drag, in its starting panel.</summary>
        static GameObject Word(DragDrop activity, Transform words, string text, int pairId)
        {
            // Names follow the list count, so an activity's first word is Drag1, the next Drag2,
            // and so on in call order.
            GameObject drag = Picture("Drag" + (activity.dragsList.Count + 1), words).gameObject;
            drag.AddComponent<CanvasGroup>();
            Drag dragScript = drag.AddComponent<Drag>();
            (dragScript.PairId, dragScript.startingPanel) = (pairId, words);
            Label("Text", drag.transform, text);
            activity.dragsList.Add(drag);
            return drag;
        }

        static GameObject Drop(DragDrop activity, Transform parent, int pairId, bool capitalize = false)
        {
            // Drops are numbered the same way: Drop1, Drop2, and so on.
            GameObject drop = Picture("Drop" + (activity.dropsList.Count + 1), parent).gameObject;
            drop.AddComponent<CanvasGroup>();
            DropPanel panel = drop.AddComponent<DropPanel>();
            (panel.PairId, panel.capitalize) = (pairId, capitalize);
            activity.dropsList.Add(drop);
            return drop;
        }

        static void Colours(DragDrop activity)
        {
            // Starting and starting-drag colours are opaque white; correct is green (120,200,120).
            // Act5 adds correctDragColor on top.
            activity.correctColor = new Color32(120, 200, 120, 255);
            activity.startingColor = new Color32(255, 255, 255, 255);
            activity.startingDragColor = new Color32(255, 255, 255, 255);
        }

        static void Act5()
        {
            Transform canvas = Activity(out Button check, out Button restart);
            DragDropChange activity = Go("DragDrop", canvas).AddComponent<DragDropChange>();
            Colours(activity);
            activity.correctDragColor = new Color32(60, 150, 60, 255);
            Transform sentences = Go("Sentences", canvas).transform;
            string[] texts = { "_ lives in Athens.", "I play with _ every day.", "_ are my friends." };
            for (int i = 0; i < texts.Length; i++)
            {
                // Each drop is a child of its sentence label, with pairId i + 1. capitalize is
                // true for sentences starting with "_": Sentence1 and Sentence3 yes, Sentence2 no.
                Drop(activity, Label("Sentence" + (i + 1), sentences, texts[i]).transform, i + 1, texts[i].StartsWith("_"));
            }
            Transform words = Go("Words", canvas).transform;
            // Word order differs from sentence order: Drag1 "them" has pair 2, Drag2 "she" pair 1
            // and Drag3 "they" pair 3. So Drag2 shares pairId 1 with Drop1, as in the command
            // "drag Drag2 Drop1".
            Word(activity, words, "them", 2);
            Word(activity, words, "she", 1);
            Word(activity, words, "they", 3);
            // The Check and Restart buttons from Activity call the activity's methods.
            check.onClick.AddListener(activity.CheckClick);
            restart.onClick.AddListener(activity.RestartClick);
        }

        static void Act6()
        {
            Transform canvas = Activity(out Button check, out Button restart);
            DragDropSunMoon activity = Go("DragDrop", canvas).AddComponent<DragDropSunMoon>();
            Colours(activity);
            activity.textInitColor = new Color32(50, 50, 50, 255);
            activity.textCorrectColor = new Color32(60, 150, 60, 255);
            string[] groups = { "Countable", "Uncountable" };
            activity.dropTexts = new Text[groups.Length];
            for (int i = 0; i < groups.Length; i++)
            {
                Transform group = Go("Group" + (i + 1), canvas).transform;
                activity.dropTexts[i] = Label("Label", group, groups[i]);
                // Each label's colour is set to textInitColor, so Show prints "#323232FF" after
                // it.
                activity.dropTexts[i].color = activity.textInitColor;
                // Each group gets two drops with the same pairId: Group1 holds Drop1 and Drop2
                // with pair 1, Group2 holds Drop3 and Drop4 with pair 2.
                Drop(activity, group, i + 1);
                Drop(activity, group, i + 1);
            }
            Transform words = Go("Words", canvas).transform;
            // water (Drag1) and milk (Drag4) have pair 2; apple (Drag2) and chair (Drag3) have
            // pair 1.
            Word(activity, words, "water", 2);
            Word(activity, words, "apple", 1);
            Word(activity, words, "chair", 1);
            Word(activity, words, "milk", 2);
            check.onClick.AddListener(activity.CheckClick);
            restart.onClick.AddListener(activity.RestartClick);
        }
    }
}
