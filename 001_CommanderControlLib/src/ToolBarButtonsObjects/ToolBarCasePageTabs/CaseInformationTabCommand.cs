/*
 * Builds the case information tab from a tab name, an image path, a static CaseInformationControl
 * shared by all instances, and false. It enables the tab whenever OnActiveCaseChanged receives a
 * case.
 */
using System;
using DevExpress.XtraBars.Ribbon;
 
using CommanderControlLib.DevExpresscontrol.ApplicationMenu;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarCasePageTabs
{
    public class CaseInformationTabCommand : BaseTabCommand
    {
        private static string tabName = "Ribbon.Menu.CaseInformation";
        private static string tabImagePath = "Ribbon.AppMenuPage.case_info.png";

        private static CaseInformationControl caseInformationControl = new CaseInformationControl();

        public CaseInformationTabCommand() : base(tabName, tabImagePath, caseInformationControl, false) 
        {
           
        }

        protected override void OnActiveCaseChanged(Case _case)
        {
            try
            {
                // A null case disables the tab and any other case enables it; failures are
                // reported rather than thrown.
                Enabled = _case != null ? true : false;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
