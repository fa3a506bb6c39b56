/*
 * List helpers that copy, shuffle, swap, pick at random, and find or remove elements by CompareTo.
 * CloneList and Clone return new lists, while Swap, Shuffle and RemoveItem change the list in
 * place.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
    /// <param name="source">복사를 원하는 리스트</param>
    /// <param name="count">-1일 시 source의 모든 내용을 옮김.</param>
    public static List<T> CloneList<T>(this List<T> source, int count = -1)
    {
        List<T> temp = new List<T>();
        // Example: a list of 5 with count 3 copies items 0 to 2. A count larger than the list
        // throws ArgumentOutOfRangeException when indexing.
        int listCount = count == -1 ? source.Count : count;
        for (int i = 0; i < listCount; i++)
        {
            if (source[i] is System.ICloneable)
            {
                temp.Add((T)(source[i] as System.ICloneable).Clone());
            }
            else
            {
                temp.Add(source[i]);
            }
        }
        return temp;
    }

    #region 리스트 스왑
    public static void Swap<T>(this List<T> source, int src, int dest)
    {
        T buf = source[src];
        source[src] = source[dest];
        source[dest] = buf;
    }
    #endregion

    #region 리스트 섞기
    public static void Shuffle<T>(this List<T> source)
    {
        // Makes 100 swaps of two random indices in place regardless of length, so the list needs
        // at least one element.
        for (int i = 0; i < 100; i++)
        {
            int idx01 = Random.Range(0, source.Count);
            int idx02 = Random.Range(0, source.Count);

            T buf = source[idx01];
            source[idx01] = source[idx02];
            source[idx02] = buf;
        }
    }
    #endregion

    #region 리스트 복사
    public static List<T> Clone<T>(this List<T> source) where T : System.ICloneable
    {
        List<T> temp = new List<T>();
        for (int i = 0; i < source.Count; i++)
        {
            // Unlike CloneList, the constraint requires every element to be ICloneable, so each
            // one is cloned.
            temp.Add((T)source[i].Clone());
        }

        return temp;
    }
    #endregion

    #region 리스트에서 랜덤하게 하나 가져옴 
    public static T Select<T>(this List<T> source)
    {
        return source[Random.Range(0, source.Count)];
    }
    #endregion

    #region 리스트 아이템 제거
    public static void RemoveItem<T>(this List<T> source, T data) where T : System.IComparable
    {
        for (int i = 0; i < source.Count; i++)
        {
            // Only the first element that compares equal to data is removed.
            if (source[i].CompareTo(data) == 0)
            {
                source.Remove(source[i]);
                break;
            }
        }
    }
    #endregion

    #region 리스트에서 해당 데이터를 찾음
    public static int FindItem<T>(this List<T> source, T data) where T : System.IComparable
    {
        for (int i = 0; i < source.Count; i++)
        {
            // Returns the first index whose CompareTo gives 0, or -1 when nothing matches.
            if (source[i].CompareTo(data) == 0)
            {
                return i;
            }
        }

        return -1;
    }
    #endregion
}
