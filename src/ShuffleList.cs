/*
 * Extension method that shuffles a list in place using Fisher–Yates swaps, picking each k from 0
 * to n inclusive.
 */
using System;
using System.Collections.Generic;

static class ShuffleList
{
    public static void Shuffle<T>(this List<T> list)
    {
        var rng = new Random();
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
