/*
 * Header-page Help command that shows help on click. Through its Hook override it registers F1
 * with the explorer manager, so the OnHotKeyPressed handler runs when that key is pressed.
 */
using System;
using CommanderControlLib.Forms;
using DevExpress.XtraBars;
using Elegant;
using P2CModel.Model;
using System.Windows.Forms;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHeaderPage
{
    ///<summary> Represent the Help Command</summary>
    public class HelpCommand : BaseCommand
    {
        private static string btnHeaderText = "EMX_Ribbon.Button.Help";
        private static string btnImage = "Ribbon.HelpPage.Help.png";

        ///<summary> Constructor </summary>
        public HelpCommand()
            : base(btnHeaderText, btnImage, true, false)
        { }

        public override void Hook()
        {
            Common.ExplorerManager.OnRegisterHotKey(Keys.F1, OnHotKeyPressed);
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            Common.ShowHelp();
        }

        protected override void OnActiveCaseClosing(Case activeCase)
        { }

        /// <summary>
        /// Calls the click handler with a null sender and null arguments, which OnBtn_Click
        /// ignores, so help is shown just as for a button click.
        /// </summary>
        private void ExplorerManager_HotKeyPressed()
        {
            OnBtn_Click(null, null);
        }
    }
}
