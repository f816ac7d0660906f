using UnityEngine;

namespace lib
{
    /// <summary>
    /// A pop-up window; nothing uses its members.
    /// </summary>
    public class PopupWindow : MonoBehaviour
    {
    }
}
