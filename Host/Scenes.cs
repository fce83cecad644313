// The scenes the start can create, in build order (Application.LoadLevel by index counts in this
// order). Each is a method that creates the scene's objects; Scenes.View puts a view file's objects
// (002_midavik/Scenes/<name>.view, in the views format of stubs/UnityEngine/Views.cs) into the scene.
// Add a scene by adding a line to the table, e.g.
//   new KeyValuePair<string, Action>("Menu", View("Menu")),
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
            // The menu scene; the game's kept root (Facade and its managers) is made with its first load only,
            // as Unity keeps it (DontDestroyOnLoad) from a scene that is loaded once.
            new KeyValuePair<string, Action>(global::Scenes.SCENE_WELRIRIX_MAIN, Once("Facade") + View(global::Scenes.SCENE_WELRIRIX_MAIN)),
            new KeyValuePair<string, Action>(global::Scenes.SCENE_GAMEPLAY_LOADER, View(global::Scenes.SCENE_GAMEPLAY_LOADER)),
            new KeyValuePair<string, Action>(global::Scenes.SCENE_GAMEPLAY_WEB, View(global::Scenes.SCENE_GAMEPLAY_WEB)),
            // Not a scene of the game: an empty one for scripts that spawn their own objects (the 001 examples).
            new KeyValuePair<string, Action>("Empty", () => { }),
        };

        /// <summary>A scene made from the view file 002_midavik/Scenes/&lt;name&gt;.view.</summary>
        public static Action View(string name)
        {
            return () =>
            {
                string file = Path.Combine(Program.RepositoryRoot() ?? ".", "002_midavik", "Scenes", name + ".view");
                if (File.Exists(file)) Engine.SpawnView(file);
                else Debug.LogError("no view " + file + " for the scene");
            };
        }

        static readonly HashSet<string> s_Made = new HashSet<string>();

        /// <summary>A view's objects, made the first time a scene holding it loads in a run.</summary>
        public static Action Once(string name)
        {
            Action view = View(name);
            return () => { if (s_Made.Add(name)) view(); };
        }

        internal static void Install()
        {
            s_Made.Clear();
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
