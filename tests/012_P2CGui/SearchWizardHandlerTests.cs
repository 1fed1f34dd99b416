using System;
using System.Reflection;
using System.Windows.Forms;
using CommanderControlLib.Wizards.SearchWizard;
using DevExpress.XtraBars.Ribbon;
using Xunit;

namespace Security.Tests.P2CGui
{
    /// <summary>
    /// The main window's handler of ExplorerManager.SearchWizard, raised by the welcome page's
    /// search-and-export button and by the ribbon's search wizard command.
    /// </summary>
    public class SearchWizardHandlerTests
    {
        [Fact]
        public void TheSearchWizardRunsOverTheMainWindowAndAWizardClosedBeforeItsEndDidNotRun()
        {
            Security.Tests.CommanderControlLib.StartedModel.Get();
            var constructor = new global::P2CGui.Constructor.Constructor(new RibbonForm(), null);
            Type type = constructor.GetType();
            type.GetMethod("HookRibbonCommands", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(constructor, null);
            Form shown = null;
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    shown = shown ?? f;
                    f.BeginInvoke(new MethodInvoker(f.Close));
                }
            };
            Application.Idle += idle;
            try
            {
                Assert.False(global::CommanderControlLib.Common.ExplorerManager.OnSearchWizard(null));
            }
            finally
            {
                Application.Idle -= idle;
                type.GetMethod("UnhookRibbonCommands", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(constructor, null);
            }
            Assert.IsType<SearchWizard>(shown);
        }
    }
}
