/*
 * A skin unlocks once the saved best score reaches valueTask. Choosing it unselects selected
 * siblings, and every select or unselect marks that skin as tried and messages the object's
 * components.
 */
using UnityEngine;

public class SkinItem : MonoBehaviour
{
    [SerializeField] private int valueTask;
    [SerializeField] private bool selected;

    public bool IsUnlocked { get { return PlayerWarehouse.BestScoreRecord >= valueTask; } }

    public bool IsTried { get { return selected || PlayerSettingRW.GetPlayerIntValue("SkinTried_" + name) > 0; } }

    public void OnClickItem()
    {
        if (!IsUnlocked || selected)
        {
            return;
        }
        // Searches from the parent, so this item is included, but it is never selected at this
        // point because a selected item has already returned.
        foreach (var item in transform.parent.GetComponentsInChildren<SkinItem>())
        {
            if (item.selected)
            {
                item.Select(false);
            }
        }
        Select(true);
    }

    private void Select(bool value)
    {
        selected = value;
        PlayerSettingRW.SetPlayerValue("SkinTried_" + name, 1);
        SendMessage(value ? "OnSkinItemSelected" : "OnSkinItemUnselected", this);
    }
}
