/*
 * Represents a detected item whose ExistStatus is NotAvailable or NotExist. It is a leaf (not a
 * container) that reports itself as detected and takes its color from that status. It exposes no
 * thumbnail, a size of zero and no numeric types. The constructor calls BuildFullP2cPath only for
 * NotExist entries, and then fills properties for every entry.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;

using UtilsLib.Generic;
using P2CModel.NodesLogic;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using UtilsLib.PropertyUtils;
using dorlafen.Interfaces;
using static P2CModel.Model.Model;

namespace P2CModel.Nodes.Smart_Analyser
{
	#region Smart File Node definition

	[NodeTypeAttribute("AdvancedSA")]
	public class AdvancedSaNotAvailableNode : AdvancedSaBaseDetectedNode, ICallUpdatable, IDetectingNode
	{
		#region Construstors

		public AdvancedSaNotAvailableNode(INode parent, DetectorsDataFound commonDataEntry, DetectedData dataEntry, int urlIndex)
			: base(parent, commonDataEntry, dataEntry, urlIndex)
		{
			// Only NotExist entries get BuildFullP2cPath, and it runs before FillProperties.
			// NotAvailable entries go straight to FillProperties.
			if(dataEntry.ExistStatus == ExistStatus.NotExist)
				// logic path for no exist node
				BuildFullP2cPath();

			FillProperties();
		}
		#endregion

		#region Node MEthods

		public override Color Color
		{
			get
			{
				// Both missing-item statuses take their color from MainModel.Config. Any other
				// status keeps the base class color.
				switch(dataEntry.ExistStatus)
				{
					case ExistStatus.NotAvailable:
						return MainModel.Config.NotAvailableItemColor;

					case ExistStatus.NotExist:
						return MainModel.Config.NotExistItemColor;

					default:
						return base.Color;
				}
			}
		}

		public override bool IsContainer
		{
			get { return false; }
		}

		public bool IsP2cStorage
		{
			get { return false; }
		}

		public bool IsDetected
		{
			get { return true; }
		}


		public IEnumerable<string> StrTypes
		{
			get
			{
				return saTypes;
			}
		}

		public IEnumerable<Int32> Types
		{
			get
			{
				// Returns null rather than an empty sequence, so a caller that enumerates Types
				// must check for null first.
				return null;
			}
		}



		#endregion
		
		#region IDetectingNode Members

		public event DetectedDelegate Detected;

		#endregion

		public System.Drawing.Image Thumbnail{ get { return null; } }
		public Int64 Size { get { return 0; } }
		public Boolean HasThumbnail { get { return false; } }


		#region IDetectingNode Members



		/// <summary>
		/// Accepts detection data but stores none of it. Thumbnail, Size, HasThumbnail and Types
		/// therefore keep their fixed values.
		/// </summary>
		public void SetDetectData(IDetectManager detectManager, IEnumerable<int> types, Image thumbnail, long size, bool hasThumbnail)
		{
			
		}

		#endregion
	} 

	#endregion
}
