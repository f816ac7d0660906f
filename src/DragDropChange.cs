/*
 * Drag-and-drop variant that also recolours a drag item once it sits in its matching drop panel.
 * createPairs rebuilds correct placements by parenting each correct drag under the drop whose pair
 * ID and name match. It capitalises the first letter where the drop asks for it. resetDrags undoes
 * all of this and sends the item back to its starting panel.
 */
using lib;
using UnityEngine;
using UnityEngine.UI;

public class DragDropChange : DragDrop
{
	public Color32 correctDragColor;

	public override void checkPairs(GameObject item)
	{
		base.checkPairs(item);

		// The placed item is the drop's first child, and it only counts as correct when its PairId
		// equals the drop's.
		if (item.transform.childCount != 0 && item.GetComponent<DropPanel>().PairId == item.GetComponent<DropPanel>().transform.GetChild(0).GetComponent<Drag>().PairId)
		{
			item.GetComponent<DropPanel>().transform.GetChild(0).GetComponent<Image>().color = correctDragColor;
		}
	}

	protected override void createPairs(GameObject drag)
	{
		if (drag.GetComponent<Drag>().correct)
		{
			//Check for the same id and enable the correspondent drag
			foreach (GameObject drop in dropsList)
			{
				// The drop must share the drag's PairId, and its name must equal the saved
				// sentence at the drag's position in dragsList. This pins each drag to one
				// specific drop even when pair IDs repeat.
				if (drag.GetComponent<Drag>().PairId == drop.GetComponent<DropPanel>().PairId && Save.sentences[dragsList.IndexOf(drag)].stringText == drop.name)
				{

					if (drop.GetComponent<DropPanel>().capitalize)
					{
						// The first letter is raised here, and resetDrags lowers it again.
						drag.transform.GetChild(0).GetComponent<Text>().text = drag.transform.GetChild(0).GetComponent<Text>().text.UppercaseFirst();
					}

					drag.transform.SetParent(drop.transform);

					//Drag object is transparent to raycast
					drag.GetComponent<CanvasGroup>().blocksRaycasts = false;

					//Change colors
					drop.GetComponent<DropPanel>().GetComponent<Image>().color = correctColor;
					drop.GetComponent<DropPanel>().transform.GetChild(0).GetComponent<Image>().color = correctDragColor;
				}
			}
		}
	}

	public override void resetDrags(GameObject item)
	{
		if (item.GetComponent<DropPanel>().capitalize && item.transform.childCount != 0)
		{
			// Lowers the first letter that a capitalising drop raised, before the item leaves.
			item.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = item.transform.GetChild(0).GetChild(0).GetComponent<Text>().text.LowercaseFirst();
		}

		item.GetComponent<Image>().color = startingColor;

		//Change all the dragables and recolour them
		item.GetComponent<CanvasGroup>().blocksRaycasts = true;

		if (item.transform.childCount != 0)
		{
			item.transform.GetChild(0).GetComponent<Image>().color = startingDragColor;
			// The colour is reset before reparenting, because after SetParent the item is no
			// longer child 0 of this drop.
			item.transform.GetChild(0).transform.SetParent(item.transform.GetChild(0).GetComponent<Drag>().startingPanel);
		}
	}
}
