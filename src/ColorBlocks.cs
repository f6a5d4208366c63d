/*
 * On reset, shuffles the blocks over the stored local positions: each block takes a random
 * remaining slot, and removing that slot keeps two blocks from sharing one.
 */
using System.Collections.Generic;
using UnityEngine;
public class ColorBlocks : MonoBehaviour
{
    [SerializeField] private Vector3[] blocksLocalPositions;
    [SerializeField] private ColorDoor[] blocks;

    private void OnReset()
    {
        List<Vector3> list = new List<Vector3>(blocksLocalPositions);
        for (int i = 0; i < blocks.Length; i++)
        {
            int pos = this.RandomRange(0, list.Count);
            Vector3 blockPos = list[pos];

            blocks[i].transform.localPosition = blockPos;
            list.RemoveAt(pos);
        }
    }
}
