namespace CommanderControlLib.Controls
{
    /// <summary>
    /// The text viewer of the selected file's slack: its view is marked IsSlack, so the view
    /// manager it gets opens the file slack instead of the content.
    /// </summary>
    public class TextViewerFileSlackControl : TextViewerControl
    {
        public TextViewerFileSlackControl() : base("TextViewerControl.Title.FileSlack")
        {
        }

        public override string PanelId
        {
            get { return "c4e81a57-2f96-4d3b-8e70-91a5b6c3d2e8"; }
        }
    }
}
