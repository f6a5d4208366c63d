/*
 * On reset, moves the coin to a random local X within randomXPosRange, keeping its Y and Z.
 */
using UnityEngine;
public class CoinLine : MonoBehaviour
{
    [SerializeField] private Transform coin;

    [SerializeField] private RangeFloatSerializable randomXPosRange;

    private void OnReset()
    {
        Vector3 pos = coin.localPosition;
        pos.x = this.RandomRange(randomXPosRange.start, randomXPosRange.end);
        coin.localPosition = pos;
    }
}
