// MTPersistentData: no scene of the game holds it, so the start puts it on the empty scene
// and calls it, as the 001 scripts are joined; call reaches instance methods only.
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PersistentDataTests
    {
        [Fact]
        public void AValueSavedByOneComponentIsReadFromTheFileByANewOne()
        {
            StringWriter log = new StringWriter();
            Engine.Out = log;
            Program.Start(new HostOptions { DataFolder = Path.Combine(Path.GetTempPath(), "midavik-tests"), FirstScene = "Empty" });
            File.Delete(Path.Combine(Application.persistentDataPath, "cookie"));
            ScriptRunner runner = new ScriptRunner(log);
            runner.Run("spawn A MTPersistentData\ncall A MTPersistentData.SaveProperty best 1200\n"
                + "spawn B MTPersistentData\ncall B MTPersistentData.GetProperty best");
            Assert.EndsWith("GetProperty best\n1200", log.ToString().Replace("\r\n", "\n").TrimEnd());

            // call reaches a component's instance methods only, not a stand-in's static test hooks.
            runner.Run("spawn Till AndroidInAppPurchaseManager\ncall Till AndroidInAppPurchaseManager.OwnProductForTests none");
            Assert.Equal(1, runner.Errors);
            Assert.Contains("AndroidInAppPurchaseManager has no public instance method OwnProductForTests", log.ToString());
        }

        [Fact]
        public void AnUnreadableFileStartsAnEmptyTableThatTheNextSaveWritesOver()
        {
            StringWriter log = new StringWriter();
            Engine.Out = log;
            Program.Start(new HostOptions { DataFolder = Path.Combine(Path.GetTempPath(), "midavik-tests"), FirstScene = "Empty" });
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "cookie"), "x");
            ScriptRunner runner = new ScriptRunner(log);
            runner.Run("spawn A MTPersistentData\ncall A MTPersistentData.SaveProperty best 1200\n"
                + "spawn B MTPersistentData\ncall B MTPersistentData.GetProperty best");
            Assert.Equal(0, runner.Errors);
            Assert.EndsWith("GetProperty best\n1200", log.ToString().Replace("\r\n", "\n").TrimEnd());
        }
    }
}
