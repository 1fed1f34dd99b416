/*
 * Plain records for a task, a branched URL with its parent id, and a malware scan result read from
 * a reader row.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace dorlafen.Interfaces.CaseDB
{
	public class Task
	{
		public int Id;
		public string SessionId;
		public string Type;
		public string Value;
		public int Rank;
		
		public override string ToString()
		{
			return string.Format("Task Id={0} SessionId={1} Type={2} Value=\"{3}\" Rank={4}",
				Id, SessionId, Type, Value, Rank);
		}
	}
	public class BranchedURL
	{
		public int Id;
		public string URL;
		public int ParentId;
		public override string ToString()
		{
			return string.Format("BranchedURL Id={0} URL={1} ParentId={2}",
			                     Id, URL, ParentId);
		}
		
	}
	public class MalwareScanResult
	{
		public int MalwareSuspicious;
		public string Path;
		public readonly List<int> MalwareScanResults = new List<int>();
		public MalwareScanResult(DbDataReader reader,ITimeConvertor timeConvertor)
		{
			
			MalwareSuspicious =(int)reader["MalwareSuspicious"];
			// Each character becomes a number by subtracting '0'; for example, "102" gives 1, 0,
			// 2. A character that is not a digit gives a value outside 0–9 instead of an error.
			char [] ch = ((string) reader["MalwareScanResults"]).ToCharArray(); 
			
			for (int i = 0; i < ch.Length; ++i)
			{
				MalwareScanResults.Add(ch[i]-'0');
			}
			Path = (string)reader["Path"];
			
		}
		
	}
}
