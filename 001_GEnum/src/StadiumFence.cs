/*
 * Holds the stadium's fence outline as a list of points and hands out copies of them as path data.
 * The constructor fills nineteen points mirrored across x = 0. They run from (-23.5, 0.9, 0) round
 * to (23.5, 0.9, 0), with the apex at z 116.6. It also clears the selection to -1, and delete
 * removes one point by index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スタジアム柵
/// </summary>
public class StadiumFence : MonoBehaviour {


	/// <summary>
	/// 生成位置
	/// </summary>
	public Vector3 createpos = new Vector3();

	/// <summary>
	/// pathへ渡すスタジアム柵のノード座標
	/// </summary>
	public List<Vector3> nodes;

	/// <summary>
	/// 長さ
	/// </summary>
	public int nodeCount;

	/// <summary>
	/// 選択中のスタジアム柵IDX
	/// </summary>
	public int selectIDX;

    public StadiumFence()
    {
        createpos = Vector3.zero;

        // This local list shadows the field until it is assigned below.
        var nodes = new List<Vector3>();
        nodes.Add(new Vector3(-23.5f,0.9f,0.0f));
        nodes.Add(new Vector3(-27.2f, 0.9f, 10.5f));
        nodes.Add(new Vector3(-27.4f, 6.17f, 11.0f));
        nodes.Add(new Vector3(-44.6f, 6.17f, 33.0f));
        nodes.Add(new Vector3(-59.2f, 6.2f, 52.1f));
        nodes.Add(new Vector3(-59.45f, 2.3f, 52.3f));
        nodes.Add(new Vector3(-68.8f, 4f, 68.64f));
        nodes.Add(new Vector3(-52.4f, 4f, 94.5f));
        nodes.Add(new Vector3(-32.8f, 4f, 109.6f));
        nodes.Add(new Vector3(0.0f, 3.9f, 116.6f));
        nodes.Add(new Vector3(32.8f, 4f, 109.6f));
        nodes.Add(new Vector3(52.4f, 4f, 94.5f));
        nodes.Add(new Vector3(68.8f, 4f, 68.64f));
        nodes.Add(new Vector3(59.45f, 2.3f, 52.3f));
        nodes.Add(new Vector3(59.2f, 6.2f, 52.1f));
        nodes.Add(new Vector3(44.6f, 6.17f, 33.0f));
        nodes.Add(new Vector3(27.4f, 6.17f, 11.0f));
        nodes.Add(new Vector3(27.2f, 0.9f, 10.5f));
        nodes.Add(new Vector3(23.5f,0.9f,0.0f));

        this.nodes = nodes;
        selectIDX = -1;
    }

    /// <summary>
    /// FindListの数
    /// </summary>
    /// <returns></returns>
    private int GetFindListItem()
    {
        // Counts the current points, so the result drops as delete removes them.
        return nodes.Count;
    }

    /// <summary>
	/// 再配置
	/// </summary>
	public void Reposition()
    { 
     } 

    /// <summary>
    /// pathへ転送データ
    /// </summary>
    /// <returns></returns>
    public Vector3[] Get_Pathpos()
    {
        var ary = nodes.ToArray();
        // Returns a fresh array, so callers can change it without touching nodes.
        var setPathData = new Vector3[nodes.Count];
        System.Array.Copy(ary, 0, setPathData, 0, ary.Length);

        return setPathData;
    }

    /// <summary>
    /// 削除
    /// </summary>
    /// <param name="_nodeIndex">削除する柵ID</param>
    public void delete(int _nodeIndex)
	{
        // List.RemoveAt throws ArgumentOutOfRangeException for an index outside 0 to Count - 1,
        // and the later points shift down by one.
        nodes.RemoveAt(_nodeIndex);
	}
}
