/*
 * On a click, enables the stop button and swaps itself for the pause button. It then has AddWords
 * build its play-all list before finding the first word to play.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayAll : MonoBehaviour
{
    public GameObject WordsContainer;
    public Button StopAllBtn;
    public Button PauseAllBtn;

    
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PlayAllClick);
    }

    private void PlayAllClick()
    {
        StopAllBtn.interactable = true;
        PauseAllBtn.gameObject.SetActive(true);
        gameObject.SetActive(false);
        
        AddWords.AddWordsVars.SetPlayAllList();
        AddWords.AddWordsVars.FindNextWordToPlay();
    }
}
