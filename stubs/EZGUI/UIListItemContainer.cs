// UI plug-in stand-in: one item of a scroll list.
using UnityEngine;

public class UIListItemContainer : MonoBehaviour
{
}
