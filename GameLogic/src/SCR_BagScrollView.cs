/*
 * Binds pooled bag list items to the scrolling base. Items are added as Transforms, the list is
 * shown with a data row range, and each recycled item is filled from bag data by its index.
 */
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Item;

public class SCR_BagScrollView : IScrollView
{
	
	public override void BeginShowList()
	{
		base.BeginShowList();
	}
	
	public void AddBagItem(int uIndex, SCR_BagListItem item)
	{
		AddItem(item.transform);
	}
	
	public void AddBagItemEnd(int uMinShowIndex, int uMaxShowIndex)
	{
		ShowList(uMinShowIndex, uMaxShowIndex);
	}
	
	public override void SetItemInfo(int uItemIndex, GameObject go)
	{
		CSBagItemData itemData = CSBagListItem.GetItemData(uItemIndex);
		SCR_BagListItem item = go.GetComponent<SCR_BagListItem>();
		// An item with no bag data at that index is hidden instead of filled.
		if (itemData != null)
		{
			item.gameObject.SetActive(true);
			item.ShowBagItem(null, itemData.f_sItemName,
							 itemData.f_uItemCount,
							 itemData.f_uItemType
							);
		}
		else
		{
			item.gameObject.SetActive(false);
		}
	}
}
