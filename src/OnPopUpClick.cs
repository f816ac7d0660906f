using UnityEngine;
using UnityEngine.UI;

public class OnPopUpClick : MonoBehaviour
{
    public GameObject popUpPanel;
    
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ClosePopUp);
    }

    private void ClosePopUp()
    {
        // Closing the pop-up also stops any word audio and clears its highlight.
        popUpPanel.SetActive(false);
        PlayOneWord.PlayOneWordVars.ResetPreviousPlayingAudio();
    }
}
