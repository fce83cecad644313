// MTPersistentData (issue 14): no scene of the game holds it, so the start puts it on the empty scene
// and calls it, as the 001 scripts are joined.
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
            new ScriptRunner(log).Run("spawn A MTPersistentData\ncall A MTPersistentData.SaveProperty best 1200\n"
                + "spawn B MTPersistentData\ncall B MTPersistentData.GetProperty best");
            Assert.EndsWith("GetProperty best\n1200", log.ToString().Replace("\r\n", "\n").TrimEnd());
        }
    }
}
