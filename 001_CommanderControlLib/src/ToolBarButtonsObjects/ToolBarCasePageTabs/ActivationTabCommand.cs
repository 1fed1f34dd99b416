/*
 * Builds the activation tab of the application menu. It passes a tab name, an image path, one
 * static ActivationControl shared by every instance, and true to BaseTabCommand.
 */
using DevExpress.XtraBars.Ribbon;
 

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarCasePageTabs
{
    public class ActivationTabCommand : BaseTabCommand
    {
        private static string tabName = "Ribbon.Button.Activation";
        private static string tabImagePath = "Ribbon.AppMenuPage.ActivationTab.png"; 

        private static DevExpresscontrol.ApplicationMenu.ActivationControl helpControl = new DevExpresscontrol.ApplicationMenu.ActivationControl();
         

        public ActivationTabCommand() : base(tabName, tabImagePath, helpControl, true) 
        {  
        } 
    }
}
