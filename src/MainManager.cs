/*
 * Runs a fill-in-the-blank multiple-choice activity. Underscores mark the blanks, answers are
 * '#'-separated options with the correct one first, and ' ... ' separates fragments for several
 * blanks. Start loads questions and saved answers, widens each blank to fit its widest fragment,
 * shuffles the options and builds one navigation button per question. AdjustQuestion lays out a
 * question with an overlay Text per blank, and answer buttons call StoreGivenAnswer to mark it
 * pending. CheckAllQuestions scores the pending answers and clears wrong ones, and OnDestroy saves
 * only checked answers.
 */
using System.Collections;
using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.UI;

public class MainManager : MonoBehaviour
{
	public Text QuestionText;

	[SerializeField]
	private Text Number;

	[SerializeField]
	private Button[] Answers;

	List<Text> AnswersTextList = new List<Text>();

	public GameObject QuestionPanel;
	public GameObject AnswersPanel;

	/// <summary>
	/// Width of the question text rect, used to decide when the next word wraps. It is refreshed
	/// after a screen resize.
	/// </summary>
	private float maxLineWidth;

	private NextActivityEvent nextActivityEvent = new NextActivityEvent();

	/// <summary>
	/// Index of the question on screen; its navigation button is the one kept non-interactable.
	/// </summary>
	int Indexing = 0;

	int numOfAns;

	public Text scoreText;

	/// <summary>
	/// Questions answered since the last check. Only these add to the score when checked, and their
	/// answers are dropped on destroy.
	/// </summary>
	List<int> answeredButNotCheckedQuestions = new List<int>();

	Text placeAnswer;

	public Sprite normalSprite, selectedSprite, correctSprite, wrongSprite;

	public Button checkAllBtn;
	public Button restartBtn;

	public AudioClip checkSound;

	public AudioClip restartSound;

	public AudioClip switchSound;

	bool playSwitchSound = true;

	bool playCheckSound;

	/// <summary>
	/// Per question: the words split on spaces with blanks widened to underscores, and the '#'
	/// options, which are later shuffled.
	/// </summary>
	string[][] wordArray;
	string[][] splitAnswersArray;
	string[] questionArray;

	string[] answersArray;

	/// <summary>
	/// The chosen option string per question; an empty string means unanswered.
	/// </summary>
	string[] givenAnswersArray;

	int totalQuestions;

	MultipleChoiceData Data;
	SceneData SD;
	ActivityData activityData;

	MultipleSave Save = new MultipleSave();

	public GameObject navigationPanel;

	public GameObject navigationButtonPrefab;

	/// <summary>
	/// Kept so ShowAnswers can put the third button back after centring it for three-option
	/// questions.
	/// </summary>
	Vector2 initialPositionOfAnswer3;

	[Header("Normal Sprites")]
	public Sprite normalNavigationImage;

	public SpriteState normalNavigationSpriteState;

	[Header("Correct Sprites")]
	public Sprite correctNavigationImage;

	public SpriteState correctNavigationSpriteState;

	[Header("Wrong Sprites")]
	public Sprite wrongNavigationImage;

	public SpriteState wrongNavigationSpriteState;

	float width;
	float height;

	/// <summary>
	/// Stays false through Start, so replaying a saved check neither counts an attempt nor, with
	/// playCheckSound, plays a sound.
	/// </summary>
	bool countAttempts;

	// Use this for initialization
	void Start()
	{
		width = Screen.width;
		height = Screen.height;

		initialPositionOfAnswer3 = Answers[2].transform.localPosition;

		//Get the Data from Loader
		Data = FindObjectOfType(typeof(MultipleChoiceData)) as MultipleChoiceData;
		questionArray = Data.questions;
		answersArray = Data.answers;

		//For all the questions in the lesson, check the ones that have a "\n" and add a " " so to correctly spawn the missing word.
		for (int i = 0; i < questionArray.Length; i++)
		{
			if (questionArray[i].Contains("\n"))
			{
				// A space before each line break makes Split(' ') attach the '\n' to the start of
				// the next word. CreateSubArrays and AdjustQuestion detect it there.
				questionArray[i] = questionArray[i].Replace("\n", " \n");
			}
		}

		totalQuestions = questionArray.Length;
		givenAnswersArray = new string[totalQuestions];
		wordArray = new string[totalQuestions][];
		splitAnswersArray = new string[totalQuestions][];

		SD = FindObjectOfType(typeof(SceneData)) as SceneData;

		activityData = SD.activityData;

		SaveLoadManager.Instance.Load<MultipleSave>(SD.lessonID + SD.sceneID, Save);

		// Fills the fresh array with empty strings; a saved array, if present, replaces it below.
		Initialize();

		for (int i = 0; i < totalQuestions; i++)
		{
			GameObject navigationButton = Instantiate(navigationButtonPrefab, navigationPanel.transform);
			navigationButton.GetComponentInChildren<Text>().text = (i + 1).ToString();
			// A per-iteration copy, so each listener captures its own index rather than the loop's
			// final value.
			int indexToGoTo = i;
			navigationButton.GetComponent<Button>().onClick.AddListener(() => { AdjustQuestion(indexToGoTo); });
		}

		if (Save.givenAnswersArray != null)
		{
			givenAnswersArray = Save.givenAnswersArray;
		}

		CreateSubArrays();
		maxLineWidth = QuestionText.rectTransform.rect.width;
		checkAllBtn.onClick.AddListener(CheckAllQuestions);

		restartBtn.onClick.AddListener(RestartClick);

		UpdateScore();

		//Click all the questions
		if (activityData.isChecked)
		{
			// Restores the checked look of a saved session. The pending list is empty at this
			// point, so the score is not raised again.
			CheckAllQuestions();
		}

		countAttempts = true;
		playCheckSound = true;

		//Start from question1
		AdjustQuestion(0);
	}


	public void Initialize()
	{
		for (int i = 0; i < totalQuestions; i++)
		{
			givenAnswersArray[i] = "";
		}
	}


	/// <summary>
	/// Prepares each question for layout. It normalises curly apostrophes, splits words and
	/// options, and replaces every blank token with enough underscores to fit the widest option
	/// fragment for that blank. It then shuffles the options.
	/// </summary>
	private void CreateSubArrays()
	{
		TextGenerator tg = new TextGenerator();
		TextGenerationSettings settings = QuestionText.GetGenerationSettings(QuestionText.rectTransform.rect.size);

		for (int i = 0; i < totalQuestions; i++)
		{
			questionArray[i] = questionArray[i].Replace("’", "'");
			answersArray[i] = answersArray[i].Replace("’", "'");

			wordArray[i] = questionArray[i].Split(' ');

			splitAnswersArray[i] = answersArray[i].Split('#');

			// Counts blanks seen so far in this question, so the n-th blank is sized from fragment
			// n of each option.
			int index = 0;

			for (int j = 0; j < wordArray[i].Length; j++)
			{
				if (wordArray[i][j].Contains("_"))
				{
					float maximumAnswer = 0f;

					//Calculate maximum width
					foreach (var item in splitAnswersArray[i])
					{
						// With options "go ... went" and "is ... was", the second blank is sized
						// from the wider of "went" and "was".
						if (tg.GetPreferredWidth(item.Split(new string[] { " ... " }, System.StringSplitOptions.None)[index], settings) > maximumAnswer)
						{
							maximumAnswer = tg.GetPreferredWidth(item.Split(new string[] { " ... " }, System.StringSplitOptions.None)[index], settings);
						}
					}

					string elongatedWord = "___";

					// A blank after a line break arrives as "\n___", so the newline is kept in the
					// rebuilt token.
					if (wordArray[i][j][0] == '\n')
					{
						elongatedWord = "\n___";
					}

					string saveFirstPunctuationMark = "";

					// Only one trailing character, such as the full stop in "___.", is carried
					// over after the underscores.
					if (wordArray[i][j][wordArray[i][j].Length - 1] != '_')
					{
						saveFirstPunctuationMark = wordArray[i][j][wordArray[i][j].Length - 1].ToString();
					}

					//While word is too small add an underscore
					while (tg.GetPreferredWidth(elongatedWord, settings) < maximumAnswer + 30)
					{
						elongatedWord += "_";
					}

					wordArray[i][j] = elongatedWord + saveFirstPunctuationMark;

					index++;
				}
			}
		}

		RandomizeAnswersArray();
	}

	/// <summary>
	/// Shuffles each question's options by drawing the remaining indices without replacement. With
	/// three options the list starts as [0,1,2]; drawing position 1 takes option 1 and leaves
	/// [0,2]. Checks still compare against the unshuffled answersArray, so the correct option stays
	/// known.
	/// </summary>
	public void RandomizeAnswersArray()
	{
		for (int i = 0; i < totalQuestions; i++)
		{
			string[] onlySplitAnswersArray = answersArray[i].Split('#');
			List<int> list = new List<int>(onlySplitAnswersArray.Length);
			int[] result = new int[onlySplitAnswersArray.Length];

			for (int j = 0; j < onlySplitAnswersArray.Length; j++)
			{
				list.Add(j);
			}

			for (int j = 0; j < result.Length; j++)
			{
				// Integer Random.Range excludes its upper bound, so index is always a valid
				// position in list.
				int index = Random.Range(0, list.Count);
				result[j] = list[index];

				splitAnswersArray[i][j] = onlySplitAnswersArray[result[j]];

				list.RemoveAt(index);
			}
		}
	}

	/// <summary>
	/// Grades every question, recolours its navigation button and updates score, completion,
	/// checked flag and attempts. It then enables the next-activity control and redraws the current
	/// question.
	/// </summary>
	void CheckAllQuestions()
	{
		//Play check sound
		if (playCheckSound)
		{
			EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = checkSound });
		}

		for (int i = 0; i < totalQuestions; i++)
		{
			// An answer is correct only when the whole given string, with every ' ... ' fragment,
			// equals the first '#' option.
			if (givenAnswersArray[i] == answersArray[i].Split('#')[0])
			{
				//Change the state of the navigation button
				navigationPanel.transform.GetChild(i).GetComponent<Image>().sprite = correctNavigationImage;
				navigationPanel.transform.GetChild(i).GetComponent<Button>().spriteState = correctNavigationSpriteState;

				//Chheck if the question is answered but not checked
				if (answeredButNotCheckedQuestions.IndexOf(i) >= 0)
				{
					activityData.score += 1;
				}

				//If all questions are answered correctly
				if (activityData.score == totalQuestions)
				{
					activityData.isCompleted = true;
					checkAllBtn.interactable = false;
				}

				UpdateScore();
			}
			else
			{
				//Change the state of the navigation button
				navigationPanel.transform.GetChild(i).GetComponent<Image>().sprite = wrongNavigationImage;
				navigationPanel.transform.GetChild(i).GetComponent<Button>().spriteState = wrongNavigationSpriteState;

				//If answer not correct clear this question from list
				givenAnswersArray[i] = "";
			}
		}

		//Clear the list that have the answered but not checked questions
		answeredButNotCheckedQuestions.Clear();

		activityData.isChecked = true;

		if(countAttempts)
		{
			activityData.attempts += 1;
		}

		// RestartClick dispatches this same event with isEnabled false.
		nextActivityEvent.isEnabled = true;
		EventManager.Instance.Dispatch(nextActivityEvent);

		CheckThisQuestion();
	}


	/// <summary>
	/// Restyles the current question from its state. A checked correct answer locks every button
	/// and marks the right one. A pending answer shows the chosen button as selected, and any other
	/// state leaves the buttons normal and the blanks empty.
	/// </summary>
	protected void CheckThisQuestion()
	{
		// Essential: set back to initial state
		ResetAllToInitialState();

		// Check all answers and take care of color and colliders
		for (int i = 0; i < numOfAns; i++)
		{
			//If this question is answered correctly, colour with the correct color.
			if (activityData.isChecked && givenAnswersArray[Indexing] == answersArray[Indexing].Split('#')[0] && answeredButNotCheckedQuestions.IndexOf(Indexing) < 0)
			{
				Answers[i].interactable = false;

				if (Answers[i].GetComponentInChildren<Text>().text == answersArray[Indexing].Split('#')[0])
				{
					Answers[i].GetComponent<Image>().sprite = correctSprite;
				}
			}
			//If this question is not answered correctly, colour with the selected color so to know which one user had chosen.
			else if (answeredButNotCheckedQuestions.IndexOf(Indexing) >= 0)
			{
				if (Answers[i].GetComponentInChildren<Text>().text == givenAnswersArray[Indexing])
				{
					Answers[i].GetComponent<Image>().sprite = selectedSprite;
					Answers[i].interactable = false;
				}
			}
		}

		// Reveal text in the answers that are missing if question is answered
		for (int i = 0; i < AnswersTextList.Count; i++)
		{
			// && binds before ||, so the text shows when the question is checked and correct, or
			// when it has a pending answer.
			if (activityData.isChecked && givenAnswersArray[Indexing] == answersArray[Indexing].Split('#')[0] || answeredButNotCheckedQuestions.IndexOf(Indexing) >= 0)
			{
				// Fragment i of the given answer fills blank overlay i.
				AnswersTextList[i].text = givenAnswersArray[Indexing].Split(new string[] { " ... " }, System.StringSplitOptions.None)[i];
			}
			else
			{
				AnswersTextList[i].text = "";
			}
		}
	}

	/// <summary>
	/// Starts a fresh attempt by clearing the flags, score, answers, pending list and navigation
	/// colours. It reshuffles the options and returns to the first question.
	/// </summary>
	void RestartClick()
	{
		// Skips the switch sound only when AdjustQuestion(0) below does switch.
		playSwitchSound = Indexing == 0;

		EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = restartSound });

		//Enable the button so that user can check again.
		activityData.isChecked = false;
		checkAllBtn.interactable = true;

		//Randomize answers array to get the right answer
		RandomizeAnswersArray();

		//Deactivate the next button
		nextActivityEvent.isEnabled = false;
		EventManager.Instance.Dispatch(nextActivityEvent);

		activityData.isCompleted = false;
		activityData.score = 0;

		UpdateScore();

		Initialize();

		//Reset colors of navigation buttons
		foreach (Transform item in navigationPanel.transform)
		{
			item.GetComponent<Image>().sprite = normalNavigationImage;
			item.GetComponent<Button>().spriteState = normalNavigationSpriteState;
		}

		answeredButNotCheckedQuestions.Clear();

		AdjustQuestion(0);
	}

	IEnumerator SwitchEffectCoroutine()
	{
		// Stopping running tweens and restoring full scale means a quick second switch does not
		// start from a half-scaled panel. After a frame, both panels grow from zero over one
		// second.
		iTween.Stop(QuestionPanel);
		iTween.Stop(AnswersPanel);

		QuestionPanel.transform.localScale = Vector3.one;
		AnswersPanel.transform.localScale = Vector3.one;

		yield return new WaitForEndOfFrame();

		iTween.ScaleFrom(QuestionPanel, Vector3.zero, 1f);
		iTween.ScaleFrom(AnswersPanel, Vector3.zero, 1f);
	}

	/// <summary>
	/// Displays the question at indexing: moves the disabled navigation button, shows one answer
	/// button per option and rebuilds the question text word by word. Each blank gets an overlay
	/// Text at the x offset where it falls, then the options and the checked or pending state are
	/// applied. Called with the current index, it only rebuilds, with no sound or animation.
	/// </summary>
	public void AdjustQuestion(int indexing)
	{
		if (Indexing != indexing)
		{
			if (playSwitchSound)
			{
				EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = switchSound });
			}
			else
			{
				playSwitchSound = true;
			}

			StartCoroutine(SwitchEffectCoroutine());
		}

		// Overlays from the previous question must go before new ones are added to
		// AnswersTextList.
		DestroyAllGeneratedAnswers();

		// Re-enables the old question's button before Indexing changes.
		navigationPanel.transform.GetChild(Indexing).GetComponent<Button>().interactable = true;

		Indexing = indexing;

		navigationPanel.transform.GetChild(Indexing).GetComponent<Button>().interactable = false;

		numOfAns = splitAnswersArray[Indexing].Length;

		for (int i = 0; i < Answers.Length; i++)
		{
			if (i < numOfAns)
			{
				Answers[i].gameObject.SetActive(true);
			}
			else
			{
				Answers[i].gameObject.SetActive(false);
			}
		}
		QuestionText.text = "";

		int idOfAnswer = 0;

		float currWidth = 0f;

		// Hidden copy of the question text, used only to measure word widths and destroyed after
		// the loop.
		Text tempCurrentTextObj = Instantiate(QuestionText, QuestionText.transform.parent);
		tempCurrentTextObj.gameObject.SetActive(false);

		for (int i = 0; i < wordArray[Indexing].Length; i++)
		{
			tempCurrentTextObj.text = wordArray[Indexing][i];

			// currWidth is the x offset along the current line. It restarts at 0 on a line break
			// or when a word would overflow: 400 used plus a 120-wide word on a 500-wide line
			// wraps.
			if (wordArray[Indexing][i].Contains("\n") || currWidth + tempCurrentTextObj.preferredWidth > maxLineWidth)
			{
				currWidth = 0f;
			}

			if (!wordArray[Indexing][i].Contains("_"))
			{
				QuestionText.text += wordArray[Indexing][i] + " ";
			}
			else
			{
				placeAnswer = Instantiate(QuestionText, QuestionText.transform.parent);
				// Ignoring layout and dropping the size fitter let the overlay be placed by hand
				// over its blank.
				placeAnswer.gameObject.AddComponent<LayoutElement>().ignoreLayout = true;
				Destroy(placeAnswer.GetComponent<ContentSizeFitter>());
				placeAnswer.horizontalOverflow = HorizontalWrapMode.Overflow;
				placeAnswer.verticalOverflow = VerticalWrapMode.Overflow;
				placeAnswer.name = "Answer" + (idOfAnswer + 1);
				StartCoroutine(PositionAnswer(placeAnswer, currWidth));
				placeAnswer.alignment = TextAnchor.LowerCenter;

				// The overlay starts as the blank's underscores without any trailing mark, so
				// preferredWidth below sizes it to the blank. CheckThisQuestion later swaps in the
				// answer text.
				if (wordArray[Indexing][i][wordArray[Indexing][i].Length - 1] != '_')
				{
					placeAnswer.text = wordArray[Indexing][i].Remove(wordArray[Indexing][i].Length - 1);
				}
				else
				{
					placeAnswer.text = wordArray[Indexing][i];
				}

				// The underscores stay in the question text, and the overlay draws the answer on
				// top of them.
				QuestionText.text += wordArray[Indexing][i] + " ";

				placeAnswer.GetComponent<RectTransform>().sizeDelta = new Vector2(placeAnswer.preferredWidth, QuestionText.preferredHeight);

				AnswersTextList.Add(placeAnswer);

				idOfAnswer += 1;
			}

			tempCurrentTextObj.text = wordArray[Indexing][i] + " ";
			currWidth += tempCurrentTextObj.preferredWidth;
		}

		QuestionText.rectTransform.sizeDelta = new Vector2(QuestionText.rectTransform.rect.width, QuestionText.preferredHeight);

		Destroy(tempCurrentTextObj.gameObject);

		Number.text = (Indexing + 1).ToString();

		ShowAnswers();
		CheckThisQuestion();

		Canvas.ForceUpdateCanvases();
	}

	/// <summary>
	/// Runs after the frame ends so layout has settled. It places the overlay at the question
	/// text's position shifted right by the measured offset.
	/// </summary>
	IEnumerator PositionAnswer(Text placeAnswer, float xForPlaceAnswer)
	{
		yield return new WaitForEndOfFrame();

		placeAnswer.transform.localPosition = new Vector3(
				QuestionText.transform.localPosition.x + xForPlaceAnswer,
				QuestionText.transform.localPosition.y,
				0f);

		LayoutRebuilder.ForceRebuildLayoutImmediate(placeAnswer.GetComponent<RectTransform>());
	}

	/// <summary>
	/// Polls the screen size each frame and re-lays out the question once after it changes.
	/// </summary>
	void Update()
	{
		if (width != Screen.width || height != Screen.height)
		{
			width = Screen.width;
			height = Screen.height;

			// to adjust question text in height
			StartCoroutine(AdjusQuestionText());
		}
	}
	/// <summary>
	/// Waits one frame after a resize so the rect widths are final before the line width is taken
	/// again and the question is rebuilt.
	/// </summary>
	IEnumerator AdjusQuestionText()
	{
		yield return new WaitForEndOfFrame();
		maxLineWidth = QuestionText.rectTransform.rect.width;
		AdjustQuestion(Indexing);
	}

	void ShowAnswers()
	{
		// for better displaying answers in canvas (for 3 answers only)
		if (numOfAns == 3)
		{
			Answers[2].transform.localPosition = new Vector2(0f, Answers[2].transform.localPosition.y);
		}
		else
		{
			Answers[2].transform.localPosition = initialPositionOfAnswer3;
		}

		// show answers
		for (int i = 0; i < numOfAns; i++)
		{
			Answers[i].GetComponentInChildren<Text>().text = splitAnswersArray[Indexing][i];
		}
	}

	/// <summary>
	/// Marks the current question pending without adding duplicates, and shows each ' ... '
	/// fragment of the pick in its blank overlay.
	/// </summary>
	public void StoreGivenAnswer(string currentGivenAnswer)
	{
		if (answeredButNotCheckedQuestions.IndexOf(Indexing) < 0)
		{
			answeredButNotCheckedQuestions.Add(Indexing);
		}

		for (int i = 0; i < AnswersTextList.Count; i++)
		{
			AnswersTextList[i].GetComponentInChildren<Text>().text = currentGivenAnswer.Split(new string[] { " ... " }, System.StringSplitOptions.None)[i];
		}

		givenAnswersArray[Indexing] = currentGivenAnswer;

	}

	/// <summary>
	/// Only the buttons in use for this question are reset to the normal sprite and made clickable.
	/// </summary>
	public void ResetAllToInitialState()
	{
		for (int i = 0; i < numOfAns; i++)
		{
			Answers[i].GetComponent<Image>().sprite = normalSprite;
			Answers[i].interactable = true;
		}
	}

	void DestroyAllGeneratedAnswers()
	{
		for (int i = 0; i < AnswersTextList.Count; i++)
		{
			Destroy(AnswersTextList[i].gameObject);
		}

		AnswersTextList.Clear();
	}

	void UpdateScore()
	{
		scoreText.text = activityData.score.ToString() + " / " + totalQuestions.ToString();
	}

	/// <summary>
	/// Pending answers are cleared before saving, so only answers that went through a check
	/// persist. Saving happens only when the scene data enables it.
	/// </summary>
	void OnDestroy()
	{
		for (int i = 0; i < answeredButNotCheckedQuestions.Count; i++)
		{
			givenAnswersArray[answeredButNotCheckedQuestions[i]] = "";
		}

		Save.givenAnswersArray = givenAnswersArray;

		if (SD.enableSave)
		{
			SaveLoadManager.Instance.Save<MultipleSave>(SD.lessonID + SD.sceneID, Save);
		}
	}
}
