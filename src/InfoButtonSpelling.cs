/*
 * Runs a spelling-trap info button whose first child is a speech bubble. Each click toggles the
 * bubble, and the bubble closes itself four seconds after it opens. Start hides both the bubble
 * and the button. openInfo shows them, then keeps later calls working only while the scene data's
 * infoShow flag is false.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class InfoButtonSpelling : MonoBehaviour, IPointerClickHandler
{
    public bool showSpellingTrapInfo = true;
    public SceneData SD { get; set; }

    public void OnPointerClick(PointerEventData eventData)
    {
       toggleBubble();
    }

    private void Start()
    {
        if (FindObjectOfType(typeof(SceneData)))
        {
            SD = (SceneData) FindObjectOfType(typeof(SceneData));
        }

        transform.GetChild(0).gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void openInfo()
    {
        if (showSpellingTrapInfo)
        {
            gameObject.SetActive(true);
            toggleBubble();
            showSpellingTrapInfo = !SD.activityData.infoShow;
        }
    }
    
    public void toggleBubble()
    {
        // A timer starts when the bubble is shown, and every timer stops when it is hidden. This
        // way an old four-second timer cannot close a bubble that was reopened later.
        transform.GetChild(0).gameObject.SetActive(!transform.GetChild(0).gameObject.activeSelf);
        if (transform.GetChild(0).gameObject.activeSelf)
        {
            StartCoroutine(autoClose());
        }
        else
        {
            StopAllCoroutines();
        }
    }

    IEnumerator autoClose()
    {
       yield return new WaitForSeconds(4.0f);
       transform.GetChild(0).gameObject.SetActive(false);
    }
}
