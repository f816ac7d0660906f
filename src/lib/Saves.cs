using System;
using System.Collections.Generic;

namespace lib
{
    /// <summary>The activities of one lesson, saved under lessonID + ".Info".</summary>
    [Serializable]
    public class LessonData
    {
        public List<ActivityData> data = new List<ActivityData>();
    }

    /// <summary>Which vocabulary rows have played, in AddWords' AllWords order.</summary>
    [Serializable]
    public class VocabularySave
    {
        public List<bool> hasPlayedList = new List<bool>();
    }

    /// <summary>The checked answers of a multiple-choice activity, one per question.</summary>
    [Serializable]
    public class MultipleSave
    {
        public string[] givenAnswersArray;
    }

    /// <summary>Where each drag of a drag-and-drop activity stands, in dragsList order.</summary>
    [Serializable]
    public class DragDropSave
    {
        public List<DragDropSentence> sentences = new List<DragDropSentence>();
    }

    [Serializable]
    public class DragDropSentence
    {
        /// <summary>The name of the drop the drag stands in.</summary>
        public string stringText;
        public bool correct;
    }
}
