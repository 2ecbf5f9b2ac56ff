// Stands in for the Unity editor and player that load this game: the host-side surface with which the example
// and the tests build and register scenes, make prefabs, name layers and run frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };

        // build makes the scene's objects; Application.LoadLevel runs it, then the Awakes and OnEnables.
        public static void register_scene(string name, Action build)
        {
            int index = Engine.scenes.FindIndex(s => s.Key == name);
            if (index < 0) Engine.scenes.Add(new KeyValuePair<string, Action>(name, build));
            else Engine.scenes[index] = new KeyValuePair<string, Action>(name, build);
        }

        // An asset outside the scene: no callbacks, not found by tag, active so that its clones are.
        public static GameObject prefab(string name) { return new GameObject(name) { is_asset = true }; }

        // One frame, with the given unscaled delta: Starts, Updates, Invokes, coroutines, Destroys.
        public static void frame(float unscaled_delta) { Engine.frame(unscaled_delta); }
    }
}
