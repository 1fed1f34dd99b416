using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.NodesLogic;
using TarpanViewManager;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked text view of the selected node's stream; the view manager it shares with the hex
    /// viewer opens the stream.
    /// </summary>
    public class TextViewerControl : StreamViewerControl
    {
        private readonly StreamTextViewEx streamTextView;

        public TextViewerControl() : this("TextViewerControl.Title")
        {
        }

        protected TextViewerControl(string titleKey) : this(new StreamTextViewEx(), titleKey)
        {
        }

        private TextViewerControl(StreamTextViewEx view, string titleKey)
            : base(view, SelectViewerMenu.Text, titleKey, "textViewer")
        {
            streamTextView = view;
        }

        public StreamTextViewEx StreamTextView
        {
            get { return streamTextView; }
        }

        /// <summary>
        /// Shows node's text in encoding with len bytes from start selected.
        /// </summary>
        public void View(INode node, string encoding, long start, long len)
        {
            viewManager.View(streamTextView, node, encoding, start, len);
        }

        public override string PanelId
        {
            get { return "0d7e52b4-8a61-4f0b-b3c9-5e1a7c2d4f60"; }
        }
    }
}
