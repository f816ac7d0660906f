/*
 * On a click, stops the current word's audio and highlight through the shared PlayOneWord
 * instance, then hides itself and shows the play-all button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseAllBtn : MonoBehaviour
{
    public Button PlayAllBtn;
    public Button StopAllBtn;
    
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PauseAllPlayingSounds);
    }

    public void PauseAllPlayingSounds()
    {
        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
       
        PlayAllBtn.gameObject.SetActive(true);
       
        gameObject.SetActive(false);
    }
}
