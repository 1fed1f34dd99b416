/*
 * Hashes-page command whose only members are its constructor and a GetHashesAction override that
 * reports HashesAction.UpdateDatabase. Any click handling comes from the HashesSelectionClick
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
    ///<summary> Represent the Update Database Hash Command</summary>
    public class UpdateDatabaseCommand : HashesSelectionClick
    {
        private static string btnHeaderText = "Ribbon.Button.UpdateDatabaseHash";
        private static string btnImage = "Ribbon.HashesPage.updateDatabaseHash.png";

        ///<summary> Constructor </summary>
        public UpdateDatabaseCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override HashesAction GetHashesAction()
        {
            // The result is constant, so every call selects the database update whatever the
            // selection or state.
            return HashesAction.UpdateDatabase;
        }
    }
}
