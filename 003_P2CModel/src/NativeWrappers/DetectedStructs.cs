/*
 * Plain serializable containers that GetSaFoundData fills field by field from the native
 * found-data buffer: one DetectorsDataFound per detector, holding its category, type, names and
 * the DetectedData entries for each path found.
 */
using System;
using System.Collections.Generic;
using UtilsLib.Utills;

namespace P2CModel.NativeWrappers
{
	[Serializable]
	public class DetectedData
	{
		private String path;
		private String url;
		private String p2cPath;
		private ExistStatus existStatus;
		private PathType pathType;

		public String Path
		{
			get { return path; }
			set { path = value; }
		}

		public String Url
		{
			get { return url; }
			set { url = value; }
		}
		
		public String P2cPath
		{
			get { return p2cPath; }
			set { p2cPath = value; }
		}
		
		public ExistStatus ExistStatus
		{
			get { return existStatus; }
			set { existStatus = value; }
		}
		
		public PathType PathType
		{
			get { return pathType; }
			set { pathType = value; }
		}
	}

	[Serializable]
	public class DetectorsDataFound
	{
		public DetectorCategory DetectorCategory;
		public String DetectorCategoryName;
		public DataType DetectorType;
		public String DetectorName;
		public String UserName;
		/// <summary>
		/// Created up front so the parser can append items without a null check.
		/// </summary>
		public List<DetectedData> DetectedDataList = new List<DetectedData>();
	}
}
