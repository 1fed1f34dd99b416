/*
 * Carries the keyword-search options (Id 6): an index path and nine flags choosing where to look,
 * all on by default. They are written to the native search buffer and to a readable summary.
 */
using System;
using System.Text;
using System.IO;
using P2CModel.NativeWrappers;
using P2CModel.Model;

namespace P2CModel.Tasks.Helpers
{
	[Serializable]
	public class KeywordSearchParams : ISearchParams
	{
		public bool NEMX_Subject = true;
		public bool NEMX_Body = true;
		public bool NEMX_AttachmentsFileName = true;
		public bool NEMX_Attachments = true;
		public bool NEMX_Calendars = true;
		public bool NEMX_Contacts = true;
		public bool NEMX_Sender = true;
		public bool NEMX_Recipients = true;
		public bool NEMX_OtherLocations = true;
		public string IndexPath = "";

		public KeywordSearchParams() {
		}

		public void MakeStrDates() {
		}

		public int Id {
			get { return 6; }
		}

		/// <summary>
		/// Writes IndexPath as an Int32 byte count followed by its UTF-16 bytes, then the nine
		/// flags as one-byte booleans in a fixed order that the reader must match. An empty path
		/// writes count 0 and no bytes.
		/// </summary>
		public void WriteToBuffer(SearchInfo searchInfo, BinaryWriter sw) {
			byte[] buffer = Encoding.Unicode.GetBytes(this.IndexPath);
			sw.Write(buffer.Length);
			sw.Write(buffer);
			sw.Write(NEMX_Subject);
			sw.Write(NEMX_Body);
			sw.Write(NEMX_AttachmentsFileName);
			sw.Write(NEMX_Attachments);
			sw.Write(NEMX_Calendars);
			sw.Write(NEMX_Contacts);
			sw.Write(NEMX_Sender);
			sw.Write(NEMX_Recipients);
			sw.Write(NEMX_OtherLocations);
		}

		public string ToString(SearchInfo searchInfo) {
			StringBuilder str = new StringBuilder();

			str.Append(P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.KeywordSearch.Title"));
			str.Append("\r\n\t");
			str.Append(P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.KeywordSearch.Scope"));
			str.Append("\r\n\t    ");
			str.Append(P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.KeywordSearch.ScopeAnywhere"));
			// The ScopeOther resource text receives IndexPath as argument 0 and the flags as
			// arguments 1 to 9, in the same order as WriteToBuffer.
			str.Append(string.Format(P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.KeywordSearch.ScopeOther"),
				this.IndexPath, NEMX_Subject, NEMX_Body, NEMX_AttachmentsFileName, NEMX_Attachments, NEMX_Calendars, NEMX_Contacts,
				NEMX_Sender, NEMX_Recipients, NEMX_OtherLocations));
			str.Append("\r\n\t");

			return str.ToString();
		}
	}
}
