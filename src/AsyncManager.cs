using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Loads resources for the packages and hands them over on the next frame.
/// </summary>
public class AsyncManager : MonoSingleton<AsyncManager>
{
    /// <summary>
    /// LoadResult receives null when nothing is found at Path.
    /// </summary>
    public void AsyncLoad<T>(string Path, UnityAction<T> LoadResult) where T : Object
    {
        StartCoroutine(CO_AsyncLoad(Path, LoadResult));
    }

    private IEnumerator CO_AsyncLoad<T>(string Path, UnityAction<T> LoadResult) where T : Object
    {
        yield return null;

        T Item = Resources.Load<T>(Path);

        if (LoadResult != null)
            LoadResult.Invoke(Item);
    }
}
