// Stand-in for Unity's scene manager (UnityEngine.SceneManagement), Playables and Timeline. A host
// registers how each scene is built; a load replaces every object that DontDestroyOnLoad did not
// keep. A director advances its asset's time with game time while it plays. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static string active = "";

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;
        public static Scene GetActiveScene() => new Scene { name = active };

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { scene = sceneName };
            loading.Add(operation);
            return operation;
        }

        public static void LoadScene(string sceneName)
        {
            foreach (var go in Engine.objects.ToArray())
                if (!go.kept && !go.transform.parent)
                    Object.Destroy(go);
            active = sceneName;
            Debug.Log("Loaded scene " + sceneName);
            builders.TryGetValue(sceneName, out var build);
            Engine.Build(build);
        }

        // As Unity reports it: 0.9 once loaded, then done when the scene is switched in a frame later.
        internal static void Advance()
        {
            foreach (var operation in loading.ToArray())
            {
                if (operation.progress < 0.9f)
                {
                    operation.progress = 0.9f;
                    continue;
                }
                loading.Remove(operation);
                LoadScene(operation.scene);
                operation.progress = 1;
                operation.isDone = true;
            }
        }

        internal static void Reset()
        {
            loading.Clear();
            active = "";
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableAsset : ScriptableObject
    {
        public virtual double duration => 0;
    }

    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset { get; set; }
        public double time { get; set; }
        public double duration => playableAsset ? playableAsset.duration : 0;
        public PlayState state { get; private set; }

        public void Play(PlayableAsset asset)
        {
            playableAsset = asset;
            time = 0;
            state = PlayState.Playing;
        }

        void Update()
        {
            if (state != PlayState.Playing)
                return;
            time += Time.deltaTime;
            if (time >= duration)
            {
                time = duration;
                state = PlayState.Paused;
            }
        }
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset : Playables.PlayableAsset
    {
        public double fixedDuration;
        public override double duration => fixedDuration;
    }
}
