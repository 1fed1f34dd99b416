using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.NodesLogic;
using TarpanViewManager;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked hex view of the selected node's stream; the view manager it shares with the text
    /// viewer opens the stream.
    /// </summary>
    public class HexViewerControl : StreamViewerControl
    {
        private readonly StreamHexViewEx streamHexView;

        public HexViewerControl() : this("HexViewerControl.Title")
        {
        }

        protected HexViewerControl(string titleKey) : this(new StreamHexViewEx(), titleKey)
        {
        }

        private HexViewerControl(StreamHexViewEx view, string titleKey)
            : base(view, SelectViewerMenu.Hex, titleKey, "hexViewer")
        {
            streamHexView = view;
        }

        public StreamHexViewEx StreamHexView
        {
            get { return streamHexView; }
        }

        /// <summary>
        /// Shows node with len bytes from start selected.
        /// </summary>
        public void View(INode node, long start, long len)
        {
            viewManager.View(streamHexView, node, null, start, len);
        }

        public override string PanelId
        {
            get { return "6a0c1f0e-5d43-4c4e-9d0b-2f3a8c6b9e11"; }
        }
    }
}
