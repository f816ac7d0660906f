using UnityEngine;
using UnityEngine.EventSystems;

namespace lib
{
    /// <summary>
    /// A draggable word: it goes back to where it came from unless a free DropPanel takes it.
    /// </summary>
    public class Drag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public int PairId;
        public bool correct;
        public Transform startingPanel;

        private Transform parentBeforeDrag;

        public void OnBeginDrag(PointerEventData eventData)
        {
            parentBeforeDrag = transform.parent;
            // Above everything while dragged, and transparent so the drop under it gets the drop.
            transform.SetParent(transform.root);
            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }

        public void OnDrag(PointerEventData eventData)
        {
            transform.position = eventData.position;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (transform.parent == transform.root)
            {
                transform.SetParent(parentBeforeDrag);
            }
            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
}
