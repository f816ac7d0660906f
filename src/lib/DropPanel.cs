using UnityEngine;
using UnityEngine.EventSystems;

namespace lib
{
    /// <summary>
    /// A gap that takes a dropped drag when it is empty.
    /// </summary>
    public class DropPanel : MonoBehaviour, IDropHandler
    {
        public int PairId;
        public bool capitalize;

        public void OnDrop(PointerEventData eventData)
        {
            if (transform.childCount == 0 && eventData.pointerDrag.GetComponent<Drag>())
            {
                eventData.pointerDrag.transform.SetParent(transform);
            }
        }
    }
}
