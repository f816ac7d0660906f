/*
 * Drag-and-drop variant that scores a drop when the item placed in it carries the same PairId. It
 * then locks the drop, colours the drop and its label text, and marks the drag correct. resetDrags
 * restores colours and raycasts and returns the item to its starting panel.
 */
using lib;
using UnityEngine;
using UnityEngine.UI;

public class DragDropSunMoon : DragDrop
{
	public Text[] dropTexts;
	public Color32 textInitColor;
	public Color32 textCorrectColor;

	/// <summary>
	/// Replaces the base check entirely. A match capitalises the item's text if required and adds
	/// one to the activity score.
	/// </summary>
	public override void checkPairs(GameObject item)
	{
		if (item.transform.childCount != 0 && item.GetComponent<DropPanel>().PairId == item.GetComponent<DropPanel>().transform.GetChild(0).GetComponent<Drag>().PairId)
		{
			if (item.GetComponent<DropPanel>().capitalize)
			{
				item.GetComponent<DropPanel>().transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = item.GetComponent<DropPanel>().transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text.UppercaseFirst();
			}

			item.GetComponent<DropPanel>().transform.GetChild(0).GetComponent<Drag>().correct = true;

			// The drop stops blocking raycasts once matched.
			item.GetComponent<CanvasGroup>().blocksRaycasts = false;

			item.GetComponent<DropPanel>().GetComponent<Image>().color = correctColor;

			// Labels are indexed by PairId minus one, so PairId 1 colours dropTexts[0].
			dropTexts[item.GetComponent<DropPanel>().PairId - 1].color = textCorrectColor;

			activityData.score++;
		}
	}

	public override void resetDrags(GameObject item)
	{
		if (item.GetComponent<DropPanel>().capitalize && item.transform.childCount != 0)
		{
			item.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = item.transform.GetChild(0).GetChild(0).GetComponent<Text>().text.LowercaseFirst();
		}

		item.GetComponent<Image>().color = startingColor;

		// The label is reset through the same PairId minus one index, whether or not an item is
		// present.
		dropTexts[item.GetComponent<DropPanel>().PairId - 1].color = textInitColor;

		item.GetComponent<CanvasGroup>().blocksRaycasts = true;

		if (item.transform.childCount != 0)
		{
			item.transform.GetChild(0).transform.SetParent(item.transform.GetChild(0).GetComponent<Drag>().startingPanel);
		}
	}
}
