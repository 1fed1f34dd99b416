/*
 * Builds a report root whose children are created from a list of index results passed to the
 * constructor, rather than read lazily. Each result becomes a TallevioResultNode or an
 * IndexResultNode, depending on the isTallevio flag. The node records whether any result's first
 * detected type is an image type and exposes a detect manager bound to itself.
 */
using System.Collections;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using P2CTypes;

namespace P2CModel.Nodes.Types
{
	[NodeType("Index")]
	public class ReportResultsNode : BaseContainerNode, IDetectManagerProvider
	{
		private static string strName = resourceManager.GetHeader("Nodes.ReportResultsNode.Name");

		private IndexResultDetectManager detectManager;

		private bool hasThumbnails;
		private bool isTallevio;

		public ReportResultsNode(ArrayList indexResults, IDataProvider provider)
			: this(indexResults, provider, false)
		{ }
		public ReportResultsNode(ArrayList indexResults, IDataProvider provider, bool isTallevio) : base(null)
		{
			this.isTallevio = isTallevio;
			detectManager = new IndexResultDetectManager(this);
			// Each element must be an IndexResultData; any other element type makes the foreach
			// cast throw.
			foreach (IndexResultData ird in indexResults)
			{
				if (isTallevio)
					nodes.Add(new TallevioResultNode(this, ird, provider));
				else
					nodes.Add(new IndexResultNode(this, ird, provider));

				// Only the first type of each result is checked; one image match is enough to set
				// the flag for the whole report.
				if (!hasThumbnails && ird.Types.Count > 0 && FileTypes.ImagesTypesMap.ContainsKey(ird.Types[0]))
					hasThumbnails = true;
			}
			// Children are complete here, which is why CreateReader returns null.
			nodesReaded = true;
		}

		public bool HasThumbnails
		{
			get { return hasThumbnails; }
		}

		public bool IsTallevio
		{
			get { return isTallevio; }
		}

		protected override IReader CreateReader()
		{
			return null;
		}

		public override NodeCategory Category
		{
			get { return NodeCategory.Types; }
		}

		public override string IconName
		{
			get { return "indexreport"; }
		}

		protected override PropertyBag PropertyBag
		{
			get { return null; }
		}

		public override string Name
		{
			get { return strName; ; }
		}

		public IDetectManager DetectManager
		{
			get { return detectManager; }
		}

	}//class ReportResultsNode
}
