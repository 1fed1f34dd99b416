/*
 * Hashes-page command whose only members are its constructor and a GetHashesAction override that
 * reports HashesAction.HashDeleteGroup. Any click handling comes from the HashesSelectionClick
 * base.
 */
using CommanderControlLib.Forms;
using CommanderControlLib.Views;
using DevExpress.XtraBars;
using Elegant;
using P2CModel.Model;
using P2CModel.Tasks.Storage;
using System.Windows.Forms;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHashesPage
{
    ///<summary> Represent the Remove Selected Group Command</summary>
    public class RemoveSelectedGroupCommand : HashesSelectionClick
    {
        private static string btnHeaderText = "Ribbon.Button.RemoveSelectedGroup";
        private static string btnImage = "Ribbon.HashesPage.removeSelectedGroup.png";

        ///<summary> Constructor </summary>
        public RemoveSelectedGroupCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override HashesAction GetHashesAction()
        {
            // The result is constant, so every call selects group deletion whatever the selection
            // or state.
            return HashesAction.HashDeleteGroup;
        }
    }
}
