/*
 * Array helpers. Insert, Remove, RemoveAt, Add, CopyClone and Shuffle build a new array and leave
 * the source untouched. Swap changes the source in place. Contain, IndexTo and Remove match
 * elements by CompareTo returning 0, so those elements must be non-null.
 */
using UnityEngine;

public static class ArrayExtensions
{
    #region 배열삽입
    public static T[] Insert<T>(this T[] source, int index, T dest)
    {
        // The result is one slot longer, and index must lie in 0..source.Length. Source elements
        // fill every other slot in order, so [a,b,c].Insert(1,x) gives [a,x,b,c].
        T[] temp = new T[source.Length + 1];

        int count = 0;
        for (int i = 0; i < temp.Length; i++)
        {
            if (i == index)
            {
                temp[i] = dest;
            }
            else
            {
                temp[i] = source[count++];
            }
        }

        return temp;
    }
    #endregion

    #region 배열내 요소 제거
    public static T[] Remove<T>(this T[] source, T value) where T : System.IComparable
    {
        // The result is one slot shorter and every element that compares equal is skipped, so the
        // length assumes exactly one match. Example: [1,2,3].Remove(2) gives [1,3].
        T[] temp = new T[source.Length - 1];

        int count = 0;
        for (int i = 0; i < source.Length; i++)
        {
            if (source[i].CompareTo(value) == 0)
                continue;

            temp[count++] = source[i];
        }

        return temp;
    }

    public static T[] RemoveAt<T>(this T[] source, int index)
    {
        // Copies every element except the one at index into an array one shorter, so index must be
        // a valid position.
        T[] temp = new T[source.Length - 1];

        int count = 0;
        for (int i = 0; i < source.Length; i++)
        {
            if (i == index)
                continue;

            temp[count++] = source[i];
        }

        return temp;
    }

    public static bool Contain<T>(this T[] source, T dest) where T : System.IComparable
    {
        for (int i = 0; i < source.Length; i++)
        {
            if (source[i].CompareTo(dest) == 0)
                return true;
        }

        return false;
    }
    #endregion

    #region 배열복사
    public static T[] Add<T>(this T[] source, T dest)
    {
        T[] temp = new T[source.Length + 1];
        System.Array.Copy(source, temp, source.Length);
        temp[source.Length] = dest;
        return temp;
    }

    /// <summary>
    /// Implicit 오퍼레이터 숨긴 arg type 복사를 방지한다.
    /// 강제캐스팅과 함께 사용해야됨..
    /// </summary>
    public static T[] CopyClone<T>(this T[] source)
    {
        if (source == null)
            return null;

        T[] temp = new T[source.Length];
        for (int i = 0; i < source.Length; i++)
        {
            // ICloneable elements get their own Clone result in the copy. Everything else is
            // assigned as is, so reference-type elements without Clone stay shared with the
            // source.
            if (source[i] is System.ICloneable)
            {
                temp[i] = (T)(source[i] as System.ICloneable).Clone();
            }
            else
            {
                temp[i] = source[i];
            }
        }
        return temp;
    }
    #endregion

    #region 배열의 요소의 인덱스를 찾는다
    public static int IndexTo<T>(this T[] source, T dest) where T : System.IComparable
    {
        for (int i = 0; i < source.Length; i++)
        {
            if (source[i].CompareTo(dest) == 0)
            {
                return i;
            }
        }

        return -1;
    }
    #endregion

    #region 배열섞기
    public static T[] Shuffle<T>(this T[] source) where T : new()
    {
        T[] temp = new T[source.Length];
        for (int i = 0; i < temp.Length; i++)
        {
            temp[i] = source[i];
        }

        // Makes 100 swaps of two random indices whatever the length, and a swap may pick the same
        // index twice.
        for (int i = 0; i < 100; i++)
        {
            int idx01 = Random.Range(0, temp.Length);
            int idx02 = Random.Range(0, temp.Length);

            T buf = temp[idx01];
            temp[idx01] = temp[idx02];
            temp[idx02] = buf;
        }
        return temp;
    }
    #endregion

    #region 배열 스왑
    public static void Swap<T>(this T[] source, int sour, int dest)
    {
        T temp = source[sour];
        source[sour] = source[dest];
        source[dest] = temp;
    }
    #endregion

    #region 배열에서 랜덤하게 하나 가져옴
    public static T Select<T>(this T[] source)
    {
        // Random.Range with int bounds excludes its upper bound, so any index from 0 to Length-1
        // can be picked.
        return source[Random.Range(0, source.Length)];
    }
    #endregion
}
