// The start: does Unity's part for the game. Sets the data folders and the Resources folders, creates
// the first scene's objects (and each scene the game loads), then runs frames as the input script says
// and prints the game's log and the trees it is asked for.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// A null path field means Start picks the default. FramesPerSecond and the screen size carry
    /// their defaults here.
    /// </summary>
    public sealed class HostOptions
    {
        public string DataFolder;
        public string PersistentDataPath;
        public string StreamingAssetsPath;
        public string ResourcesFolder;
        public string FirstScene;
        public float FramesPerSecond = 30f;
        public int ScreenWidth = 1280;
        public int ScreenHeight = 720;
        public string Script;    // a file, or "-" (or nothing) for standard input
    }

    public static class Program
    {
        /// <summary>
        /// Printed for -h or --help, and after any argument error.
        /// </summary>
        const string Usage =
@"usage: Host [options] [script | -]
  script              file of input commands (default or '-': standard input)
  --data DIR          data folder (default: <temp>/midavik-host); persistent data goes to DIR/persistent
  --persistent DIR    Application.persistentDataPath (default DIR/persistent)
  --streaming DIR     Application.streamingAssetsPath (default <repo>/002_midavik/StreamingAssets)
  --resources DIR     the Resources folder (default <repo>/002_midavik/Resources)
  --scene NAME        first scene (default: the first in Host/Scenes.cs)
  --fps N             simulated frames per second (default 30)
  --screen WxH        screen size in pixels (default 1280x720)
commands: frames N | seconds S | wait S | click PATH | tap P | hold P S | swipe P1 P2 S | pinch P1 P2 P3 P4 S
          | drag PATH TARGET [DX DY] | key NAME | print [PATH] | gui | spawn NAME [Component…]
          | set PATH Component.field VALUE | call PATH Component.Method [ARG…] | load SCENE | view RESOURCE | pause on|off | time
          | server [stop|bad-signature] | files | sign-in facebook ID [FRIEND…]|play-games | sign-out facebook|play-games | # comment
          (a point P is X Y, pixels from the top-left corner, or tile:X,Z, a level tile through the main camera)";

        /// <summary>
        /// The return code is 0 when the script ran with no failed command, 1 when some command
        /// failed, and 2 for a bad argument or a failed start.
        /// </summary>
        public static int Main(string[] args)
        {
            HostOptions options = new HostOptions();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                // The lambda moves the shared i past the value, so the loop skips it. Example: for
                // --fps 60, i goes from 0 to 1 here, and the loop resumes at 2. A trailing option
                // throws, which ends in the usage text and code 2.
                Func<string> next = () => i + 1 < args.Length ? args[++i] : throw new ArgumentException(a + " needs a value");
                try
                {
                    switch (a)
                    {
                        case "--data": options.DataFolder = next(); break;
                        case "--persistent": options.PersistentDataPath = next(); break;
                        case "--streaming": options.StreamingAssetsPath = next(); break;
                        case "--resources": options.ResourcesFolder = next(); break;
                        case "--scene": options.FirstScene = next(); break;
                        // With the invariant culture, "29.97" parses the same way whatever the
                        // machine's locale is.
                        case "--fps": options.FramesPerSecond = float.Parse(next(), System.Globalization.CultureInfo.InvariantCulture); break;
                        case "--screen":
                            // "1920x1080" gives 1920 and 1080. Text without an x fails at wh[1],
                            // and that error goes to the catch below.
                            string[] wh = next().Split('x');
                            options.ScreenWidth = int.Parse(wh[0]);
                            options.ScreenHeight = int.Parse(wh[1]);
                            break;
                        case "-h": case "--help": Console.WriteLine(Usage); return 0;
                        default:
                            // Any other word not starting with "--" is taken as the script, so "-"
                            // passes, and a later word replaces an earlier one.
                            if (a.StartsWith("--")) throw new ArgumentException("unknown option " + a);
                            options.Script = a;
                            break;
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
            }
            // With no script, or with "-", commands come from standard input.
            TextReader input = options.Script == null || options.Script == "-" ? Console.In : new StreamReader(options.Script);
            try
            {
                // Start throws ArgumentException for an unknown first scene; that becomes code 2
                // before any command runs.
                Start(options);
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }
            ScriptRunner runner = new ScriptRunner(Console.Out);
            runner.Run(input);
            // The script's end is the player closing the application: Unity tells the game as it quits.
            if (!Engine.QuitRequested) Engine.SendToAll("OnApplicationQuit", null);
            return runner.Errors == 0 ? 0 : 1;
        }

        /// <summary>The game server's stand-in, started with the first start (and again after a Stop).</summary>
        public static GameServer.Server Server;

        /// <summary>Resets the engine, sets the folders, screen and clock, points the game at the server's
        /// stand-in, and loads the first scene.</summary>
        public static void Start(HostOptions options)
        {
            // Reset comes first so a repeated Start begins from an empty engine.
            Engine.Reset();
            string repo = RepositoryRoot();
            // Without --data, the folders go under the system temp folder, for example
            // <temp>/midavik-host/persistent.
            string data = options.DataFolder ?? Path.Combine(Path.GetTempPath(), "midavik-host");
            string streaming = options.StreamingAssetsPath;
            // The repository's StreamingAssets is used only when it exists; otherwise the path
            // falls back to data/StreamingAssets.
            if (streaming == null && repo != null && Directory.Exists(Path.Combine(repo, "002_midavik", "StreamingAssets")))
                streaming = Path.Combine(repo, "002_midavik", "StreamingAssets");
            Engine.SetDataFolders(
                options.PersistentDataPath ?? Path.Combine(data, "persistent"),
                streaming ?? Path.Combine(data, "StreamingAssets"),
                Path.Combine(data, "Data"),
                Path.Combine(data, "cache"));
            // Clearing keeps roots from earlier starts from piling up. With no repository and no
            // --resources, the list stays empty.
            Engine.ResourceRoots.Clear();
            string resources = options.ResourcesFolder ?? (repo == null ? null : Path.Combine(repo, "002_midavik", "Resources"));
            if (resources != null) Engine.ResourceRoots.Add(Path.GetFullPath(resources));
            // Example: 30 frames per second gives 1/30 s, about 0.0333 s, per frame.
            Engine.FrameSeconds = 1f / options.FramesPerSecond;
            Screen.SetResolution(options.ScreenWidth, options.ScreenHeight, true);
            // The running server is kept across starts, and a new one starts only when none exists
            // or the last one was stopped. This must come before the two lines that read the
            // server's modulus and domain.
            if (Server == null || Server.Stopped) Server = GameServer.Server.Start();
            Encryptor.PublicKey = Server.Modulus;
            Encryptor.REMOTE_DOMAIN = Server.Domain;
            // Install fills SceneNames and clears the record of views made once, so it has to run
            // before the first scene is looked up.
            Scenes.Install();
            string first = options.FirstScene ?? Engine.SceneNames[0];
            if (!Engine.SceneNames.Contains(first)) throw new ArgumentException("no scene " + first + " (Host/Scenes.cs)");
            Engine.LoadLevelNow(first, false);
        }

        /// <summary>The folder holding Midavik.slnx, above the program or the current folder.</summary>
        public static string RepositoryRoot()
        {
            // The search goes upward from the program's folder first, then from the current
            // folder. Example: from /r/Host/bin/Debug it checks Debug, bin and Host, then returns
            // /r if Midavik.slnx is there. It gives null when neither search finds the file.
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "Midavik.slnx"))) return d.FullName;
            return null;
        }
    }
}
