// Stand-in for UnityEngine.Resources and AsyncOperation: Load<T> hands on to the placeholder factory
// (StandIn.Factory: prefabs from the views in Resources/*.json or from the class named like the last path segment,
// blank assets).
using StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The prefab's root component (or GameObject), or a blank asset; the prefab is outside the scene.</summary>
        public static T Load<T>(string path) where T : Object
        {
            return Factory.Load(path, typeof(T)) as T;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    /// <summary>Always done: yielding it resumes on the next frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
    }
}
