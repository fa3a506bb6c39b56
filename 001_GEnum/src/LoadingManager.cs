/*
 * Singleton that loads assets from Resources by building a path from a fixed prefix plus folder
 * and file names. Each load returns null when the asset is missing or of another type, because of
 * the as cast. Only LoadAtPathGameObject makes an instance; the others return the asset itself.
 */
using System;
using UnityEngine;
/// <summary>
/// 프로젝트에 관하여 file system을 위한 class.
/// </summary>
internal class LoadingManager : BaseSingleton<LoadingManager>
{
    protected override void Init()
    {
        base.Init();
    }
    public UnityEngine.GameObject LoadGameObject(string folder, string fileName)
    {
        // Path is Data/Texture/<fileName>.
        return Resources.Load("Data/Texture/" + fileName) as UnityEngine.GameObject;
    }

    public UnityEngine.Texture2D LoadTexture(string folder, string fileName)
    {
        return Resources.Load("Data/UI/Texture/" + folder + "/" + fileName) as UnityEngine.Texture2D;
    }

    /// <summary>
    /// 바이너리 파일로 읽기.
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public byte[] LoadBytes(string folder, string fileName)
    {
        // Tables are read as TextAsset bytes from Data/Table/<fileName>, and null comes back when
        // no such asset exists.
        TextAsset bytesAsset = Resources.Load("Data/Table/" + fileName) as TextAsset;
        if (bytesAsset == null)
            return null;

        return bytesAsset.bytes;
    }

    /// <summary>
    /// UI 로드.
    /// </summary>
    /// <param name="folder"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public UnityEngine.GameObject LoadUI(string folder, string fileName)
    {
        return Resources.Load(StringUTIL.Format("Data/UI/Prefabs/{0}/{1}", folder, fileName)) as GameObject;
    }

    public UnityEngine.Object LoadAtPath(string path)
    {
        return Resources.Load(path);
    }

    public UnityEngine.GameObject LoadAtPathGameObject(string path)
    {
        // Instantiate throws ArgumentException when the path loads nothing, so this needs an
        // existing asset.
        return UnityEngine.Object.Instantiate(LoadAtPath(path)) as GameObject;
    }

    public UnityEngine.GameObject LoadEffect(string fileName)
    {
        // The three LoadEffect overloads differ only in how many folder levels sit under
        // EffectPrefabs.
        return Resources.Load(StringUTIL.Format("EffectPrefabs/{0}", fileName)) as GameObject;
    }

    public UnityEngine.GameObject LoadEffect(string folder, string fileName)
    {
        return Resources.Load(StringUTIL.Format("EffectPrefabs/{0}/{1}", folder, fileName)) as GameObject;
    }

    public UnityEngine.GameObject LoadEffect(string parentFolder, string childFolder, string fileName)
    {
        return Resources.Load(StringUTIL.Format("EffectPrefabs/{0}/{1}/{2}", parentFolder, childFolder, fileName)) as GameObject;
    }
}
