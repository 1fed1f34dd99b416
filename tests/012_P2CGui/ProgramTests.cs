using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using CommanderControlLib.Wizards.SearchWizard;
using P2CModel.NativeWrappers;
using UtilsLib.Generic;
using Xunit;

namespace Security.Tests.P2CGui
{
    /// <summary>
    /// The start steps of P2CGui's Program, called as Main calls them.
    /// </summary>
    public class ProgramTests
    {
        private static object Start(string step, params object[] args)
        {
            var program = typeof(global::P2CGui.MainForm).Assembly.GetType("P2CGui.Program");
            return program.GetMethod(step, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        /// <summary>Runs the step while every window it shows is closed once shown; returns the step's result and the first window.</summary>
        private static object StartClosingWindows(out Form shown, string step, params object[] args)
        {
            Form first = null;
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in new List<Form>(Application.OpenForms.All()))
                {
                    first = first ?? f;
                    f.Close();
                }
            };
            Application.Idle += idle;
            try { return Start(step, args); }
            finally { Application.Idle -= idle; shown = first; }
        }

        [Fact]
        public void LimitPstSizeMbSetsTheConfigFromTheFirstSuchArgumentAndANonNumberFailsTheStart()
        {
            Start("ParseArgumentList", new List<string> { "/x", "LimitPstSizeMb:42", "LimitPstSizeMb:7" });
            Assert.Equal(42, ((global::P2CModel.Model.IConfig)global::CommanderControlLib.Common.Config).LimitPstSizeMb);

            var e = Assert.Throws<TargetInvocationException>(() => Start("ParseArgumentList", new List<string> { "LimitPstSizeMb:many" }));
            Assert.IsType<FormatException>(e.InnerException);
        }

        [Fact]
        public void WaitHoldsTheStartUntilTheOtherCopyHasExited()
        {
            // Another process under this process's name, alive for two seconds.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string other = Path.Combine(dir, Process.GetCurrentProcess().ProcessName);
            Process.Start("cp", "/bin/sleep \"" + other + "\"").WaitForExit();
            using (Process running = Process.Start(other, "2"))
            {
                Start("ParseArgumentList", new List<string> { "/wait" });
                Assert.True(running.HasExited);
            }
        }

        [Fact]
        public void WizardArgumentRunsTheStandaloneSearchWizardInsteadOfTheMainWindow()
        {
            Form shown;
            Assert.False((bool)StartClosingWindows(out shown, "WizardModeFromCommandLine", new List<string> { "/wait" }, false));
            Assert.Null(shown);

            Assert.True((bool)StartClosingWindows(out shown, "WizardModeFromCommandLine", new List<string> { "/WIZARD" }, false));
            Assert.IsType<SearchWizard>(shown);
        }

        [Fact]
        public void TheRefusedLicenceShowsTheExpiredTrialDialogAndTheStartGoesOnAsNoTrial()
        {
            var isTrial = new ObjectRef<bool>(false);
            Form shown;
            bool restartRequested = (bool)StartClosingWindows(out shown, "CheckRegistration", isTrial);

            Assert.IsType<TrialWarningForm>(shown);
            Assert.False(restartRequested);
            Assert.False(isTrial.Value);
            Assert.Equal(RegistrationStatus.TrialExpired, global::CommanderControlLib.Common.CurrentRegistrationStatus);
            Assert.NotNull(global::CommanderControlLib.Common.ToolBarMenuCommands);
        }
    }

    internal static class FormCollectionExtensions
    {
        public static IEnumerable<Form> All(this FormCollection forms)
        {
            foreach (Form f in forms) yield return f;
        }
    }
}
