/*
 * Toggles the favourite state of the list entry that is this icon's parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FavouriteClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        AddWordsWordList.AddWordsWordListVars.ChangeFavouriteValue(gameObject.transform.parent.gameObject);
    }
}
