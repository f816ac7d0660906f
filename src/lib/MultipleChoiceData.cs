using UnityEngine;

namespace lib
{
    /// <summary>
    /// The content of a multiple-choice activity, filled in its scene: questions with "_" gaps,
    /// and for each the answers separated by '#', the correct one first.
    /// </summary>
    public class MultipleChoiceData : MonoBehaviour
    {
        public string[] questions;
        public string[] answers;
    }
}
