// The 001_part jobs, run as the start runs them: objects put into the scene by the start's script,
// frames on the simulated clock.
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives the engine through text scripts and checks the scene between runs. xUnit makes a new
    /// instance for each test, so the constructor starts the program again on the empty scene with
    /// play-service sign-in turned off. Every Run in a test writes to the same log, so a test can
    /// check logged messages as well as objects found by name. Timing tests run some simulated
    /// seconds, assert, and then run more.
    /// </summary>
    public class EffectScriptTests
    {
        /// <summary>
        /// Kept for the whole test, so text logged by earlier scripts is still there for later
        /// checks.
        /// </summary>
        readonly StringWriter log = new StringWriter();

        void Run(string script)
        {
            // Engine.Out is static; pointing it at this log puts engine messages in the same log
            // as the runner's.
            Engine.Out = log;
            new ScriptRunner(log).Run(script);
        }

        public EffectScriptTests()
        {
            // Set before the start so the service refuses to sign in until a test turns it on.
            PlayServiceConnection.ServiceSignsIn = false;
            Program.Start(new HostOptions { DataFolder = Path.Combine(Path.GetTempPath(), "midavik-tests"), FirstScene = "Empty" });
        }

        [Fact]
        public void TimedDestroyKeepsTheObjectFourSecondsAndEndsItByFive()
        {
            // C's destroyTime of 2 removes it after the first frame plus 2 s. A and B keep the
            // default and must still exist at 4 s and be gone by 5 s.
            Run("spawn A destroyThisTimed\nspawn B SM_destroyThisTimed\nspawn C destroyThisTimed\nset C destroyThisTimed.destroyTime 2\nframes 1\nseconds 2");
            Assert.Null(Engine.Find("C"));
            Run("seconds 2");
            Assert.NotNull(Engine.Find("A"));
            Assert.NotNull(Engine.Find("B"));
            Run("seconds 1");
            Assert.Null(Engine.Find("A"));
            Assert.Null(Engine.Find("B"));
        }

        [Fact]
        public void TimedDestroyCountsFromStartNotFromCreation()
        {
            // A waits inactive for 3 s. It still exists 4.5 s after being turned on and is gone at
            // 5.5 s.
            Run("spawn A destroyThisTimed\nset A active false\nseconds 3\nset A active true\nseconds 4.5");
            Assert.NotNull(Engine.Find("A"));
            Run("seconds 1");
            Assert.Null(Engine.Find("A"));
        }

        [Fact]
        public void RampDownWaitsForTheDelayThenFallsToZero()
        {
            // Nothing is emitted at 0.8 s; emission is on at 1.1 s. At 2 s the rates are near half
            // of 40 and 60, and at 2.6 s both are zero.
            Run("spawn Fire ParticleEmitter rampDownParticle\nset Fire ParticleEmitter.minEmission 40\nset Fire ParticleEmitter.maxEmission 60\n" +
                "set Fire rampDownParticle.delayTime 1\nset Fire rampDownParticle.delayPlusTime 0.5\nframes 1\nseconds 0.8");
            ParticleEmitter e = Engine.Find("Fire").GetComponent<ParticleEmitter>();
            Assert.False(e.emit);
            Run("seconds 0.3");
            Assert.True(e.emit);
            Assert.Equal(60f, e.maxEmission);
            Run("seconds 0.9");
            Assert.InRange(e.minEmission, 15f, 25f);
            Assert.InRange(e.maxEmission, 22.5f, 37.5f);
            Run("seconds 0.6");
            Assert.Equal(0f, e.minEmission);
            Assert.Equal(0f, e.maxEmission);
        }

        [Fact]
        public void GlowPlaneFacesTheMainCameraAndTintsTheSharedMaterial()
        {
            // With the camera at z -10, the glow's forward must point back toward it. Other shares
            // the material, so Other shows the tint as well.
            Run("spawn Camera Camera\nset Camera tag MainCamera\nset Camera Transform.position 0, 0, -10\n" +
                "spawn Glow Renderer GlowPlaneAngleFade\nset Glow Renderer.sharedMaterial res:Materials/Glow\n" +
                "spawn Other Renderer\nset Other Renderer.sharedMaterial res:Materials/Glow\nframes 1");
            GameObject glow = Engine.Find("Glow");
            Assert.True(Vector3.Distance(glow.transform.forward, Vector3.back) < 0.001f);
            Color tint = Engine.Find("Other").renderer.sharedMaterial.GetColor("_TintColor");
            Assert.Equal(Color.grey * 0.5f, tint);
            Run("set Camera Transform.position 10, 0, 0\nframes 1");
            Assert.True(Vector3.Distance(glow.transform.forward, Vector3.right) < 0.001f);
        }

        [Fact]
        public void ConnectButtonReachesThePlayServiceAndItsAnswersAreLogged()
        {
            Run("spawn Services JSUseExample PlayServiceConnection\nframes 1\ntap 110 105");
            Assert.Contains("Play service: connect requested", log.ToString());
            Assert.DoesNotContain("Player Connected Event received", log.ToString());
            PlayServiceConnection.ServiceSignsIn = true;
            Run("tap 500 500\ntap 20 80");
            Assert.Contains("Player Connected Event received", log.ToString());
            Engine.Find("Services").GetComponent<PlayServiceConnection>().Disconnect();
            Assert.Contains("Player Disconected Event received", log.ToString());
        }

        [Fact]
        public void ConnectButtonWithoutTheServiceBesideItReportsNoReceiver()
        {
            Run("spawn Button JSUseExample\nframes 1\ntap 110 105");
            // The object has no PlayServiceConnection, so the message has no receiver and the log
            // reports it.
            Assert.Contains("Error: SendMessage ConnectToPlaySertivce has no receiver!", log.ToString());
        }
    }
}
