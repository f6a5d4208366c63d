/*
 * Holds a skin prefab set in the scene, readable but not writable by callers.
 */
using UnityEngine;

public class GameSkinItemBase : MonoBehaviour
{
    [SerializeField] private GameObject skinPrefab;

    public GameObject SkinPrefab { get { return skinPrefab; } }
}
