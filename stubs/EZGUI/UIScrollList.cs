// UI plug-in stand-in: a list of items.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
    public List<UIListItemContainer> Items = new List<UIListItemContainer>();

    public void ClearList(bool destroy)
    {
        if (destroy)
        {
            foreach (UIListItemContainer item in Items)
            {
                Destroy(item.gameObject);
            }
        }
        Items.Clear();
    }

    public void AddItem(UIListItemContainer item)
    {
        Items.Add(item);
    }
}
