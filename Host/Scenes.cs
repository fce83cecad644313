// The scenes the start can create, in build order (Application.LoadLevel by index counts in this
// order). Each is a method that creates the scene's objects; Scenes.View puts a view file's objects
// into the scene. Add a scene by adding a line to the table.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static readonly List<KeyValuePair<string, Action>> Table = new List<KeyValuePair<string, Action>>
        {
            new KeyValuePair<string, Action>("Empty", () => { }),
        };

        /// <summary>A scene made from a view file under the Resources folders (e.g. "Scenes/Menu").</summary>
        public static Action View(string resourcePath)
        {
            return () =>
            {
                foreach (string root in Engine.ResourceRoots)
                {
                    string file = Path.Combine(root, resourcePath + ".view");
                    if (File.Exists(file)) { Engine.SpawnView(file); return; }
                }
                Debug.LogError("no view " + resourcePath + ".view for the scene");
            };
        }

        internal static void Install()
        {
            Engine.SceneNames.Clear();
            foreach (KeyValuePair<string, Action> s in Table) Engine.SceneNames.Add(s.Key);
            Engine.SceneLoader = name =>
            {
                foreach (KeyValuePair<string, Action> s in Table)
                    if (s.Key == name) { s.Value(); return; }
            };
        }
    }
}
