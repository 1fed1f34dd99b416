/*
 * Holds one date criterion for a search: an operator for combining it, the kind of date to test,
 * and a from-to range, plus string forms for display. The operator and date-type ids are stored as
 * ints and turned into text only when read, so an id outside the known enum values throws
 * ArgumentException from ToString and from the Str getters.
 */
using System;
using System.ComponentModel;
using System.Text;

namespace P2CModel.Tasks.Helpers
{
	[Serializable]
	public class DateTimeFilter
	{
		private int operatorId;
		private int typeOfDateId;
		private DateTime from;
		private DateTime to;
		/// <summary>
		/// A new filter combines with Or, tests any date, and has both bounds set to the moment of
		/// construction.
		/// </summary>
		public DateTimeFilter()
		{
			operatorId = (int)eOperators.Or;
			typeOfDateId = (int)eTypesOfDates.AnyDate;
			from = DateTime.Now;
			to = DateTime.Now;
		}
		private static string GetOperatorString(int op)
		{
			switch ((eOperators)op) {
				case eOperators.And:
					return "And";
				case eOperators.AndNot:
					return "And Not";
				case eOperators.OrNot:
					return "Or Not";
				case eOperators.Or:
					return "Or";
				default:
					throw new ArgumentException("DateTimeFilter operator id hasn't string interpretation", "operatorId");
			}
		}

		private static string GetTypeOfDateString(int typeId)
		{
			switch ((eTypesOfDates)typeId) {
				case eTypesOfDates.AnyDate:
					return "Any date between:";
				case eTypesOfDates.Created:
					return "Created between:";
				case eTypesOfDates.Deleted:
					return "Deleted between:";
				case eTypesOfDates.LastAccessed:
					return "Last accessed between:";
				case eTypesOfDates.Modified:
					return "Modified between:";
				case eTypesOfDates.Received:
					return "Received between:";
				case eTypesOfDates.Sent:
					return "Sent between:";
				case eTypesOfDates.LastChanges:
					return "Last changes between:";
				default:
					throw new ArgumentException("DateTimeFilter type of date id hasn't string interpretation", "typeOfDateId");
			}
		}
		/// <summary>
		/// Produces text such as "Or Any date between: &lt;from&gt;  &lt;to&gt;", with both dates
		/// in the configured DateTimeFormat and two spaces between them.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format("{0} ", GetOperatorString(operatorId)));
			sb.Append(string.Format("{0} ", GetTypeOfDateString(typeOfDateId)));
			sb.Append(from.ToString(P2CModel.Model.Model.MainModel.Config.DateTimeFormat));
			sb.Append("  ");
			sb.Append(to.ToString(P2CModel.Model.Model.MainModel.Config.DateTimeFormat));

			return sb.ToString();
		}

		/// <summary>
		/// The Str properties are derived from the fields and assigning to them is ignored; changes
		/// go through OperatorID, TypeOfDateID, From or To.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string OperatorIDStr
		{
			get
			{
				return GetOperatorString(operatorId);
			}
			set
			{
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string TypeOfDateIDStr
		{
			get
			{
				return GetTypeOfDateString(typeOfDateId);
			}
			set
			{
			}
		}
		public string FromStr
		{
			get
			{
				return from.ToString(P2CModel.Model.Model.MainModel.Config.DateTimeFormat);
			}
			set
			{
			}
		}
		public string ToStr
		{
			get
			{
				return to.ToString(P2CModel.Model.Model.MainModel.Config.DateTimeFormat);
			}
			set
			{
			}
		}
		public int OperatorID
		{
			get
			{
				return operatorId;
			}
			set
			{
				operatorId = value;
			}
		}
		public int TypeOfDateID
		{
			get
			{
				return typeOfDateId;
			}
			set
			{
				typeOfDateId = value;
			}
		}
		public DateTime From
		{
			get
			{
				return from;
			}
			set
			{
				from = value;
			}
		}
		public DateTime To
		{
			get
			{
				return to;
			}
			set
			{
				to = value;
			}
		}
	}
}
