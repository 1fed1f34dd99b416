using P2CModel.CounterLogic;
using P2CModel.NodesLogic;
using UtilsLib.Utills;

namespace CommanderControlLib.NodeControls.TreeControls
{
    /// <summary>
    /// The tree entry of a node that counts its items: when it shows counters and the tree shows
    /// them, its name is followed by the number of items in it and its sub-folders once they are
    /// counted, and it follows later counts.
    /// </summary>
    public class CounterTreeNode : BaseTreeNode
    {
        private readonly ICounterContainer counter;
        private readonly bool showCounters;

        public CounterTreeNode(INode node, IGuiFactory factory, bool showCounters)
            : base(node, factory)
        {
            this.counter = node as ICounterContainer;
            this.showCounters = showCounters;
            if (counter != null)
                counter.CountUpdated += new ICounterContainerDelegate(counter_CountUpdated);
            UpdateText();
        }

        protected ICounterContainer Counter
        {
            get { return counter; }
        }

        /// <summary>
        /// The URL that the counters of this entry belong to.
        /// </summary>
        public string URL
        {
            get { return INode.URL; }
        }

        public override void UpdateText()
        {
            base.UpdateText();
            if (counter == null || !showCounters || (GTLTreeView != null && !GTLTreeView.CountersVisible))
                return;
            if (counter.MessagesReaded)
                Text = string.Format("{0} ({1})", INode.Name, NumberWithSeparator.Convert(counter.MessageCount + counter.SubFoldersMessageCount));
        }

        protected override void Unhook()
        {
            base.Unhook();
            if (counter != null)
                counter.CountUpdated -= new ICounterContainerDelegate(counter_CountUpdated);
        }

        private void counter_CountUpdated(ICounterContainer sender)
        {
            InvokeOnTree(UpdateText);
        }
    }
}
