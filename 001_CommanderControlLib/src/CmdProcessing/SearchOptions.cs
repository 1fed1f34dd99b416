/*
 * Parses the "/f" filter text into keyword bytes and date filters. The text is split like a
 * command line and boolean words are normalized. A token holding '{' is a field that takes the
 * next token as its argument. The remaining tokens are joined with spaces and encoded as UTF-16.
 * Any exception thrown here goes to the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.CmdProcessing
{
	public class SearchOptions
	{
		/// <summary>
		/// Normalized operator forms; IsBoolean checks against these.
		/// </summary>
		private List<string> booleanOperators;
		// SearchInfo reads the model's config, which is set up only after the command line is
		// parsed, so the parsed keywords and dates are kept here and the SearchInfo is made on use.
		private SearchInfo searchInfo;
		private byte[] searchBytes;
		private List<DateTimeFilter> dateTimeFilters = new List<DateTimeFilter>();

		public SearchOptions()
		{
			booleanOperators = new List<string>();
			booleanOperators.Add("AND");
			booleanOperators.Add("NOT");
			booleanOperators.Add("AND NOT");
			booleanOperators.Add("OR");
		}

		public void ParseSearchOptions(string options)
		{
			List<string> args = ProcessBoolOperators(CommandParser.BreakCommandLine(options));
			
			List<string> keywords = new List<string>();
			int i;
			for (i = 0; i < args.Count; i++)
			{
				string arg = args[i];
				if (arg.Length == 0)
					continue;

				// A token starting with a quote is a keyword even if it contains '{'. If the field
				// is the last token, its argument is empty.
				if(arg.Contains("{") && arg[0] != '"')
				{
					string filterArgument = "";
					if (i + 1 != args.Count)
						filterArgument = args[++i];

					ProcessField(arg, filterArgument);

					// Drops an operator left just before the field, such as "x AND" in front of
					// it.
					if (keywords.Count > 0 && IsBoolean(keywords[keywords.Count - 1]))
						keywords.RemoveAt(keywords.Count - 1);

					// With no keyword collected yet, one more token is skipped. For `{daterange}
					// 2020/01/01 AND x`, "AND" is skipped and only "x" becomes a keyword.
					if (keywords.Count == 0)
						i++;
					
					continue;
				}

				keywords.Add(arg);
			}

			StringBuilder searchData = new StringBuilder();
			foreach (string keyword in keywords)
			{
				searchData.Append(keyword);
				searchData.Append(" ");
			}

			// With no keywords, searchBytes stays null.
			if (searchData.Length > 0)
			{
				searchData.Remove(searchData.Length - 1, 1);
				searchBytes = Encoding.Unicode.GetBytes(searchData.ToString());
			}
		}

		/// <summary>
		/// Case-insensitive; "but not" and "and not" merge into the single token "AND NOT".
		/// </summary>
		private List<string> ProcessBoolOperators(List<string> args)
		{
			List<string> newArgs = new List<string>();
			for (int i = 0; i < args.Count; i++)
			{
				if (args[i].ToLower() == "but" || args[i].ToLower() == "and")
				{
					if (i + 1 < args.Count && args[i + 1].ToLower() == "not")
					{
						newArgs.Add(FormatBoolOperator(String.Format("{0} {1}", args[i], args[i + 1])));
						i++;
						continue;
					}
				}

				newArgs.Add(FormatBoolOperator(args[i]));
			}

			return newArgs;
		}

		private string FormatBoolOperator(string str)
		{
			switch (str.ToLower())
			{
				case "and":
					return "AND";

				case "or":
					return "OR";

				case "not":
					return "NOT";

				case "but not":
				case "and not":
					return "AND NOT";
				
				// These exceptions reach CommandParser.Parse, which shows the message and stops
				// parsing.
				case "has":
					throw new Exception("HAS operator is not supported");

				case "xor":
					throw new Exception("XOR operator is not supported");

				default:
					return str;
			}
		}

		private bool IsBoolean(string str)
		{
			return booleanOperators.Contains(str);
		}

		#region Filters

		/// <summary>
		/// Braces and quotes are trimmed from both ends. The rest is "name" or "name:format", and a
		/// second ':' throws. "daterange" is the only name accepted.
		/// </summary>
		public void ProcessField(string field, string argument)
		{
			field = field.Trim(new char[] {'{', '}', '"'});

			string[] items = field.Split(new char[] { ':' });
			if (items.Length == 0)
				return;

			if (items.Length > 2)
				throw new Exception(String.Format("Wrong field format {0}", field));

			string filterName = "";
			string filterFormat = "";
			if (items.Length > 0)
				filterName = items[0];
			if (items.Length > 1)
				filterFormat = items[1];

			switch (filterName.ToLower())
			{
				case "daterange":
					ProcessDateFilter(argument, filterFormat);
					break;

				default:
					throw new Exception(String.Format("This field isn't supported: {0}", filterName));
			}
		}

		public void ProcessDateFilter(string argument, string format)
		{
			argument = argument.Trim(new char[] { '\"' });
			
			// "A..B" splits into three parts, giving A as the start and B as the end. "..B" gives
			// an empty first part, so From becomes MinValue. "A.." likewise gets MaxValue as its
			// end. A single date D yields From D and To D plus 24 hours. Any other dot count
			// leaves both ends empty, and no filter is added.
			string[] args = argument.Split(new char[] { '.' });
			string before = "";
			string after = "";
			bool isEqual = false;

			if (args.Length == 3)
			{
				before = args[0];
				after = args[2];
			}
			else if (args.Length == 1)
			{
				if (argument.StartsWith(".."))
					after = args[1];
				else if (argument.EndsWith(".."))
					before = args[0];
				else
				{
					isEqual = true;
					after = before = args[0];
				}
			}

			if (format.Length == 0)
				format = "yyyy/MM/dd";
			else
			{
				// The format is lower-cased, 'm' becomes month and 'n' becomes minutes. For
				// example, "yyyy-mm-dd" becomes "yyyy-MM-dd".
				format = format.ToLower();
				format = format.Replace("m", "M");
				format = format.Replace("n", "m");
			}

			// A fixed en-US culture without user overrides, so parsing does not depend on machine
			// settings. ParseExact throws FormatException on a mismatch.
			CultureInfo usCulture = new CultureInfo("en-US", false);

			DateTimeFilter dtFilter = new DateTimeFilter();
			dtFilter.TypeOfDateID = 1;
			dtFilter.OperatorID = 1;

			bool haveBeforeDate = false, haveAfterDate = false;
			if (before.Length > 0)
			{
				dtFilter.From = DateTime.ParseExact(before, format, usCulture);
				haveBeforeDate = true;
			}
			else
				dtFilter.From = DateTime.MinValue;

			if (after.Length > 0)
			{
				DateTime afterDate = DateTime.ParseExact(after, format, usCulture);
				if (isEqual)
					afterDate = afterDate.AddHours(24);
				dtFilter.To = afterDate;

				haveAfterDate = true;
			}
			else
				dtFilter.To = DateTime.MaxValue;

			if (!haveBeforeDate && !haveAfterDate)
				return;

			dateTimeFilters.Add(dtFilter);
		}

		#endregion Filters

		#region Props
		/// <summary>
		/// Built once, on first read. Keywords or filters parsed after that are not reflected.
		/// SearchData is null when there were no keywords.
		/// </summary>
		public SearchInfo SearchInfo
		{
			get
			{
				if (searchInfo == null)
				{
					searchInfo = new SearchInfo();
					searchInfo.SearchData = searchBytes;
					if (dateTimeFilters.Count > 0)
						searchInfo.NEMXParams.NEMX_dateTimeFilters.AddRange(dateTimeFilters);
				}
				return searchInfo;
			}
		}
		#endregion Props
	}
}
