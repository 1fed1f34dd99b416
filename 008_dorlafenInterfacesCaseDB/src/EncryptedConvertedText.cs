/*
 * Reads one row from a data reader, keeping the SumHash Guid column as its 16-byte array and the
 * Data column as raw bytes.
 */
using System;
using System.Data.Common;
namespace dorlafen.Interfaces.CaseDB
{
	/// <summary>
	/// Represents ConvertedText table entry
	/// </summary>
	public class EncryptedConvertedText
	{
		public byte[] SumHash;
		public byte[] Data;
		
		public EncryptedConvertedText( DbDataReader reader)
		{
			this.SumHash = ((Guid)reader[ "SumHash"]).ToByteArray();
			this.Data =(byte[]) reader[ "Data"];
		}
	}
}
