/*
 * A weighted draw: with polls 3 and 1 the roll is 0 to 3, so 0 to 2 pick the first and 3 the
 * second. An empty list or a zero total gives null.
 */
using System.Collections.Generic;
using UnityEngine;

public class Prize
{
    public string Key { get; set; }
    public int Poll { get; set; }

    public static string Roulette(List<Prize> prizes)
    {
        int total = 0;
        foreach (var prize in prizes)
        {
            total += prize.Poll;
        }
        int roll = Random.Range(0, total);
        foreach (var prize in prizes)
        {
            roll -= prize.Poll;
            if (roll < 0)
            {
                return prize.Key;
            }
        }
        return null;
    }
}
