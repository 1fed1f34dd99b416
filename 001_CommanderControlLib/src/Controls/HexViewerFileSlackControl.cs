namespace CommanderControlLib.Controls
{
    /// <summary>
    /// The hex viewer of the selected file's slack: its view is marked IsSlack, so the view
    /// manager it gets opens the file slack instead of the content.
    /// </summary>
    public class HexViewerFileSlackControl : HexViewerControl
    {
        public HexViewerFileSlackControl() : base("HexViewerControl.Title.FileSlack")
        {
        }

        public override string PanelId
        {
            get { return "3b9f6c21-47d8-4e2a-a1c5-8d0e6f7a2b93"; }
        }
    }
}
