/*
 * Makes a letter button filter the list by the first character of its own name, then hides the
 * panel holding it.
 */
using UnityEngine;

public class ChooseLetterButton : MonoBehaviour {

	void Start () {
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnChooseLetterClick);
    }

    void OnChooseLetterClick()
    {
        AddWordsWordList.AddWordsWordListVars.ShowWordsStartingFrom(name[0]);
        transform.parent.gameObject.SetActive(false);
    }
}
