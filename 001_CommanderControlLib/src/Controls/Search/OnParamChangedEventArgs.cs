using System;
using System.Linq;

namespace CommanderControlLib.Controls.Search
{
	/// <summary>
	/// Carries the control whose search parameter changed and its new value; both can be replaced
	/// later through the setters, so a handler may see different values than the ones passed to the
	/// constructor.
	/// </summary>
	public class OnParamChangedEventArgs:EventArgs
	{
		/// <summary>
		/// data that will be sent with the event
		/// </summary>
		private object newData;

		/// <summary>
		/// object from wich the event was sent
		/// </summary>
		private object controlChanged;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="controlChanged">sending object</param>
		/// <param name="newData">additional object data</param>
		public OnParamChangedEventArgs(object controlChanged, object newData)
		{
			this.controlChanged = controlChanged;
			this.newData = newData;
		}

		/// <summary>
		/// an object from wich the event was send
		/// </summary>
		public object ObjectChanged
		{
			get
			{
				return controlChanged;
			}
			set
			{
				controlChanged = value;
			}
		}

		/// <summary>
		/// new data for the specified object
		/// </summary>
		public object NewData
		{
			get
			{
				return newData;
			}
			set
			{
				newData = value;
			}
		}
	}
}
