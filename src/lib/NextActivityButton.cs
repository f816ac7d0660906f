/*
 * While enabled, listens for NextActivityEvent through EventManager and copies each event's
 * isEnabled to the Button on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    /// <summary>
    /// Keeps the next-activity button interactable as NextActivityEvent says.
    /// </summary>
    public class NextActivityButton : MonoBehaviour
    {
        void OnEnable()
        {
            EventManager.Instance.AddListener<NextActivityEvent>(Follow);
        }

        void OnDisable()
        {
            // Removing the same method group drops the delegate that OnEnable added.
            EventManager.Instance.RemoveListener<NextActivityEvent>(Follow);
        }

        void Follow(NextActivityEvent nextActivityEvent)
        {
            GetComponent<Button>().interactable = nextActivityEvent.isEnabled;
        }
    }
}
