/*
 * Shows the info panel with its first child hidden and hides the spelling info panel, on each
 * pointer click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CloseSpellingInfo : MonoBehaviour, IPointerClickHandler
{
    public GameObject info;
    public GameObject infoSpelling;

    public void OnPointerClick(PointerEventData eventData)
    {
        info.SetActive(true);
        info.transform.GetChild(0).gameObject.SetActive(false);
        infoSpelling.SetActive(false);
    }
}
