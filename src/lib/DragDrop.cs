using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    /// <summary>
    /// Base of the drag-and-drop activities: checks the drops, restarts, and saves which drag
    /// stands in which drop so that right answers are put back when the scene opens again.
    /// </summary>
    public class DragDrop : MonoBehaviour
    {
        public List<GameObject> dragsList = new List<GameObject>();
        public List<GameObject> dropsList = new List<GameObject>();

        public Color32 correctColor;
        public Color32 startingColor;
        public Color32 startingDragColor;

        protected ActivityData activityData;
        protected DragDropSave Save = new DragDropSave();
        private SceneData SD;

        void Start()
        {
            SD = FindObjectOfType<SceneData>();
            activityData = SD.activityData;

            SaveLoadManager.Instance.Load(SD.lessonID + SD.sceneID, Save);

            for (int i = 0; i < Save.sentences.Count && i < dragsList.Count; i++)
            {
                dragsList[i].GetComponent<Drag>().correct = Save.sentences[i].correct;
                createPairs(dragsList[i]);
            }
        }

        public void CheckClick()
        {
            activityData.score = 0;
            dropsList.ForEach(checkPairs);
            activityData.attempts++;
            activityData.isChecked = true;
            activityData.isCompleted = activityData.score == dropsList.Count;
        }

        /// <summary>
        /// Every drag back, not correct and draggable again.
        /// </summary>
        public void RestartClick()
        {
            dropsList.ForEach(resetDrags);
            foreach (GameObject drag in dragsList)
            {
                drag.GetComponent<Drag>().correct = false;
                drag.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
            activityData.score = 0;
            activityData.isCompleted = false;
        }

        /// <summary>
        /// A drop that holds a drag of its PairId: the drag's text is capitalised where the drop
        /// says so, the drag is correct, and the drop is locked, coloured and scored.
        /// </summary>
        public virtual void checkPairs(GameObject item)
        {
            DropPanel drop = item.GetComponent<DropPanel>();
            if (item.transform.childCount == 0 || drop.PairId != item.transform.GetChild(0).GetComponent<Drag>().PairId)
            {
                return;
            }

            Transform drag = item.transform.GetChild(0);
            if (drop.capitalize)
            {
                drag.GetChild(0).GetComponent<Text>().text = drag.GetChild(0).GetComponent<Text>().text.UppercaseFirst();
            }
            drag.GetComponent<Drag>().correct = true;
            item.GetComponent<CanvasGroup>().blocksRaycasts = false;
            item.GetComponent<Image>().color = correctColor;
            activityData.score++;
        }

        /// <summary>
        /// Puts a saved correct drag back into the drop of its PairId and saved name.
        /// </summary>
        protected virtual void createPairs(GameObject drag)
        {
            GameObject drop = dropsList.Find(item => item.GetComponent<DropPanel>().PairId == drag.GetComponent<Drag>().PairId && Save.sentences[dragsList.IndexOf(drag)].stringText == item.name);
            if (!drag.GetComponent<Drag>().correct || drop == null)
            {
                return;
            }

            if (drop.GetComponent<DropPanel>().capitalize)
            {
                drag.transform.GetChild(0).GetComponent<Text>().text = drag.transform.GetChild(0).GetComponent<Text>().text.UppercaseFirst();
            }
            drag.transform.SetParent(drop.transform);
            drop.GetComponent<CanvasGroup>().blocksRaycasts = false;
            drop.GetComponent<Image>().color = correctColor;
        }

        /// <summary>
        /// Starting colours, unlocked, and the drop's drag back to its starting panel.
        /// </summary>
        public virtual void resetDrags(GameObject item)
        {
            item.GetComponent<Image>().color = startingColor;
            item.GetComponent<CanvasGroup>().blocksRaycasts = true;

            if (item.transform.childCount != 0)
            {
                Transform drag = item.transform.GetChild(0);
                drag.GetComponent<Image>().color = startingDragColor;
                drag.SetParent(drag.GetComponent<Drag>().startingPanel);
            }
        }

        void OnDestroy()
        {
            if (!SD.enableSave)
            {
                return;
            }

            Save.sentences.Clear();
            foreach (GameObject drag in dragsList)
            {
                Save.sentences.Add(new DragDropSentence { stringText = drag.transform.parent.name, correct = drag.GetComponent<Drag>().correct });
            }
            SaveLoadManager.Instance.Save(SD.lessonID + SD.sceneID, Save);
        }
    }
}
