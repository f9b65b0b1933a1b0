// UI plug-in stand-in: a list of items; the items under it are shown only while they are on it.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
    public List<UIListItemContainer> Items = new List<UIListItemContainer>();

    public void ClearList(bool destroy)
    {
        foreach (UIListItemContainer item in GetComponentsInChildren<UIListItemContainer>())
        {
            if (destroy)
            {
                Destroy(item.gameObject);
            }
            item.gameObject.active = false;
        }
        Items.Clear();
    }

    public void AddItem(UIListItemContainer item)
    {
        item.transform.parent = transform;
        item.gameObject.active = true;
        Items.Add(item);
    }
}
