/*
 * Turns a click on an answer button into a selection in the scene's MainManager, after a click
 * sound.
 */
using lib;
using UnityEngine;
using UnityEngine.UI;

public class OnAnswerClickScript : MonoBehaviour
{
	MainManager mainManager;

	public AudioClip clickSound;

	// Use this for initialization
	void Start() {
		mainManager = FindObjectOfType<MainManager>();

		GetComponent<Button>().onClick.AddListener(OnBtnClick);
	}

	void OnBtnClick()
	{
		EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = clickSound });

		// All buttons are reset first, leaving this one as the only selected, locked button.
		mainManager.ResetAllToInitialState();

		GetComponent<Image>().sprite = mainManager.selectedSprite;

		GetComponent<Button>().interactable = false;
		
		mainManager.StoreGivenAnswer(GetComponentInChildren<Text>().text);
	}
}
