/*
 * Selecting this skin item asks the main game controller to prepare the player from its skin
 * prefab.
 */
using UnityEngine;
public class BallSkinItem : GameSkinItemBase
{
    private void OnSkinItemSelected(SkinItem item)
    {
        MainGameController.Instance.PreparePlayer(SkinPrefab);
    }
    private void OnSkinItemUnselected(SkinItem item)
    {

    }
}
