/*
 * Holds a permutation of 0 to n−1 that can be shuffled in place and maps positions to values and
 * values back to positions.
 */
using System;

public class RandomOrder {
    private static readonly Random itsRandom = new Random();

    // 位置ごとの値(初期状態は0..n-1)
    private int[] itsOrder;

    public RandomOrder(int theCount) {
        itsOrder = new int[theCount];
        for (int i = 0; i < theCount; ++i) {
            itsOrder[i] = i;
        }
    }

    // 順序をシャッフル(Fisher-Yates)
    public void ShuffleOrder() {
        for (int i = itsOrder.Length - 1; 0 < i; --i) {
            // j ranges over 0 to i inclusive, which keeps every permutation equally likely.
            int j = itsRandom.Next(i + 1);
            int theValue = itsOrder[i];
            itsOrder[i] = itsOrder[j];
            itsOrder[j] = theValue;
        }
    }

    // 位置の値
    public int this[int theIndex] {
        get { return itsOrder[theIndex]; }
    }

    // 値の位置
    public int Invert(int theValue) {
        // A linear search, so a value not in the order gives -1.
        return Array.IndexOf(itsOrder, theValue);
    }
}
