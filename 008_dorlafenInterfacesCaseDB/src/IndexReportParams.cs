/*
 * Carries the filter values for an index report: MD5 and file name, group ids, optional from/to
 * bounds for three file timestamps, accept and deny values for links and file attributes, and
 * lists of folder and resource ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace dorlafen.Interfaces.CaseDB
{
	public class IndexReportParams
	{
		public string MD5;
		public string Filename;
		public List<int> Groups;
		public DateTime? CreationTimeFrom;
		public DateTime? CreationTimeTo;
		public DateTime? LastAccessTimeFrom;
		public DateTime? LastAccessTimeTo;
		public DateTime? LastModificationTimeFrom;
		public DateTime? LastModificationTimeTo;
		public int AcceptLinks;
		public int DenyLinks;
		public int AcceptFileAttributes;
		public int DenyFileAttributes;
        public bool JustWithInvalidExtension;
		public List<int> FolderIdsToFilter; // Only results from these folders will be given
		public List<int> ResourceIdsToFilter;

	}
}
