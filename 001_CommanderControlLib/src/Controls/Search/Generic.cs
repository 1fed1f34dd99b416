using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using P2CModel.Tasks.Helpers;
using P2CModel.Model;
using P2CModel.Utils;

using static CommanderControlLib.Common;
namespace CommanderControlLib.Controls.Search
{
	/// <summary>
	/// Stateless helpers shared by the search controls; every member is static.
	/// </summary>
	public static class Generic
	{
		// struct, used in getValOfDefaultProperty() method
		private struct ParamChangingCtlDescriptor
		{
			public string asmName;
			public string typeName;
			public string propName;

			public ParamChangingCtlDescriptor(string asmName, string typeName, string propName)
			{
				this.asmName = asmName;
				this.typeName = typeName;
				this.propName = propName;
			}
		}

		// Variable used by getValOfDefaultProperty() method
		private static ParamChangingCtlDescriptor[] ctlDescriptors = new ParamChangingCtlDescriptor[]{
			new ParamChangingCtlDescriptor("System.Windows.Forms", "CheckBox", "CheckState"),
			new ParamChangingCtlDescriptor("System.Windows.Forms", "ComboBox", "SelectedIndex"),
			new ParamChangingCtlDescriptor("System.Windows.Forms", "TextBox", "Text"),
			new ParamChangingCtlDescriptor("System.Windows.Forms", "DateTimePicker", "Value"),
			new ParamChangingCtlDescriptor("System.Windows.Forms", "NumericUpDown", "Value"),
			new ParamChangingCtlDescriptor("CommanderControlLib.Controls", "ExtendedSearchFilter", "SearchFilters"),
			new ParamChangingCtlDescriptor("CommanderControlLib.Controls", "BooleanSearchTextBox", "Text"),
			new ParamChangingCtlDescriptor("CommanderControlLib.Controls", "BooleanSearchHexBox", "Text"),
			new ParamChangingCtlDescriptor("CommanderControlLib.Controls", "FileMaskSearchTeaxBox", "Text"),
		};

		/// <summary>
		/// Replaces specified control with a given one.
		/// </summary>
		/// <param name="oldControl">Control that should be replaced</param>
		/// <param name="newControl">Control that should be added</param>
		public static void ReplaceControl(Control oldControl, Control newControl)
		{
			if (oldControl.Parent != null)
			{
				// The old control is hidden, not removed, so it stays in the parent's control
				// collection behind the new one.
				oldControl.Visible = false;
				oldControl.Parent.SuspendLayout();
				oldControl.Parent.Controls.Add(newControl);
				// Copying position after Add, inside the suspended layout, keeps the parent from
				// laying out the new control before it gets its size and place.
				SetControlSameProps(newControl, oldControl);
				oldControl.Parent.ResumeLayout();
				newControl.Visible = true;
			}
		}

		/// <summary>
		/// Replaces specified control with a given one.
		/// </summary>
		/// <param name="oldControl">Control that should be replaced</param>
		/// <param name="newControls">Control array that should be added</param>
		public static void ReplaceControl(Control oldControl, Control[] newControls)
		{
			if (oldControl.Parent != null)
			{
				oldControl.Visible = false;
				oldControl.Parent.SuspendLayout();
				foreach (Control control in newControls)
				{
					oldControl.Parent.Controls.Add(control);
					SetControlSameProps(control, oldControl);
					// All added controls start hidden and none is shown here; the caller has to
					// make one of them visible.
					control.Visible = false;
				}
				oldControl.Parent.ResumeLayout();
			}
		}

		/// <summary>
		/// Sets "Location", "Size", "Anchor", "Dock" and "Enabled" control properties to another control
		/// </summary>
		/// <param name="ctlTo">Control to copy properties to</param>
		/// <param name="ctlFrom">Control to copy properties from</param>
		public static void SetControlSameProps(Control ctlTo, Control ctlFrom)
		{
			// A failure in any assignment stops the remaining ones, so the properties after it
			// keep their old values; the exception goes to the shared handler and is not rethrown.
			try
			{
				ctlTo.Location = ctlFrom.Location;
				ctlTo.Size = ctlFrom.Size;
				ctlTo.Anchor = ctlFrom.Anchor;
				ctlTo.Dock = ctlFrom.Dock;
				ctlTo.Enabled = ctlFrom.Enabled;
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		/// <summary>
		/// Invokes "GetHeader" method of ResourceManager for all given controls
		/// </summary>
		/// <param name="containerName">Container ID, used as a prefix for control name</param>
		/// <param name="controls">Array of controls</param>
		public static void GetHeaderFromResources(string containerName, params Control[] controls)
		{
			foreach (Control control in controls)
				control.Text = Common.Model.ResourceManager.GetHeader(containerName + control.Name);
		}

		/// <summary>
		/// Returns null for a null control, for a type not in the table, or when every matching
		/// property read fails.
		/// </summary>
		public static object GetValOfDefaultProperty(Control control)
		{
			object obj = null;
			if (control != null)
			{
				Type ctlType = control.GetType();
				string ctlTypeName = ctlType.Name;
				foreach (ParamChangingCtlDescriptor descr in ctlDescriptors)
					if (descr.typeName == ctlTypeName)
					{
						try
						{
							// NonPublic is included so the property can still be read if a derived
							// type hides it.
							obj = ctlType.InvokeMember(descr.propName, BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, control, null);
						}
						catch (Exception ex)
						{
							Common.ExplorerManager.OnProcessException(ex);
							// On failure the loop goes on to the next entry with the same type
							// name; the first successful read ends the search.
							continue;
						}
						break;
					}
			}
			return obj;
		}

		/// <summary>
		/// Compares two lists of date time filters
		/// </summary>
		public static bool IsDateTimeFiltersEqual(List<DateTimeFilter> list1, List<DateTimeFilter> list2)
		{
			bool res = true;
			if (list1.Count == list2.Count)
			{
				foreach (DateTimeFilter dtf in list1)
				{
					if (!IsDateTimeFilterPresent(list2, dtf))
					{
						res = false;
						break;
					}
				}
			}
			else
			{
				res = false;
			}
			return res;
		}

		/// <summary>
		/// Checks if a given <see cref="DateTimeFilter"/> is present in a given list of <see cref="DateTimeFilter"/> or not
		/// </summary>
		private static bool IsDateTimeFilterPresent(List<DateTimeFilter> filterList, DateTimeFilter dtf)
		{
			bool res = false;

			// we use mere string representation
			string s = dtf.ToString();

			// Two filters count as equal when their ToString output is equal, so the comparison is
			// only as exact as that text.
			foreach (DateTimeFilter dtf2 in filterList)
			{
				if (s == dtf2.ToString())
				{
					res = true;
					break;
				}
			}

			return res;
		}

		/// <summary>
		/// Fills a given <see cref="DateTimePicker"/> with a given file time value
		/// </summary>
		/// <param name="time">Time as a UTC file time value, 0 or less for no date</param>
		/// <param name="dateTimePicker"><see cref="DateTimePicker"/> instance</param>
		public static void LongToPickerDate(long time, DateTimePicker dateTimePicker)
		{
			// Zero or a negative value means no date: the picker is unchecked and shows the
			// current local time.
			if (time > 0)
			{
				// let's suppress time convertion done by DateTimePicker
				bool bEnabled = dateTimePicker.Enabled;

				// The picker is disabled while Value is set and the earlier Enabled state is put
				// back afterwards, on both branches.
				dateTimePicker.Enabled = false;
				dateTimePicker.Value = DateTime.FromFileTimeUtc(time);
				dateTimePicker.Checked = true;

				dateTimePicker.Enabled = bEnabled;
			}
			else
			{
				bool bEnabled = dateTimePicker.Enabled;
				dateTimePicker.Enabled = false;

				// set default DataTimePicker time
				dateTimePicker.Value = DateTime.Now;
				dateTimePicker.Checked = false;

				dateTimePicker.Enabled = bEnabled;
			}
		}

		/// <summary>
		/// Converts the date from <see cref="DateTimePicker"/> to a UTC file time value
		/// </summary>
		/// <param name="dateTimePicker"><see cref="DateTimePicker"/> instance</param>
		/// <returns><see cref="long"/> value</returns>
		public static long PickerDateToLong(DateTimePicker dateTimePicker)
		{
			if (dateTimePicker.Checked)
			{
				// Stays at the default DateTime if the setting matches none of the cases, so
				// ToFileTimeUtc is then called on that default value.
				DateTime dt = new DateTime();
				switch (Config.TimeConvertion)
				{
					case TimeConvertionType.LocalToUtc:
						dt = dateTimePicker.Value.ToUniversalTime();
						break;
					case TimeConvertionType.UtcOnly:
						dt = dateTimePicker.Value;
						break;
					case TimeConvertionType.PrefferedToUtc:
						dt = TimeZones.ConvertTimeFromSpecificZone(dateTimePicker.Value, Config.PrefferedTimeZone);
						break;
				}
				// An unchecked picker gives 0, matching the "no date" input of LongToPickerDate.
				return dt.ToFileTimeUtc();
			}
			else
				return 0;
		}

		/// <summary>
		/// Sets a proper DateTimeKind value depending on settings
		/// </summary>
		/// <param name="dateTime">DateTime object</param>
		/// <returns><see cref="DateTime"/> object</returns>
		public static DateTime SetDateTimeKind(DateTime dateTime)
		{
			// Only the Kind is changed here; the clock value is never shifted. A value that fits
			// no case is returned unchanged.
			switch (Config.TimeConvertion)
			{
				case TimeConvertionType.LocalToUtc:
					dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
					break;
				case TimeConvertionType.UtcOnly:
					dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
					break;
				case TimeConvertionType.PrefferedToUtc:
					dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified);
					break;
			}
			return dateTime;
		}

		/// <summary>
		/// Converts DateTime object to UTC time
		/// </summary>
		/// <param name="dateTime">DateTime object</param>
		/// <returns><see cref="DateTime"/> object</returns>
		public static DateTime DateTimeToUtc(DateTime dateTime)
		{
			dateTime = SetDateTimeKind(dateTime);

			// Unspecified only comes from the PrefferedToUtc setting, so the value is taken as
			// preferred-zone time and the result is marked as UTC.
			if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				dateTime = TimeZones.ConvertTimeFromSpecificZone(dateTime, Config.PrefferedTimeZone);
				return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
			}
			else
				return dateTime.ToUniversalTime();
		}

		/// <summary>
		/// Converts all dates from a given list of <see cref="DateTimeFilter"/> to UTC
		/// </summary>
		/// <param name="dateTimeFilters">List of <see cref="DateTimeFilter"/></param>
		/// <returns>The same list with all the dates converted to UTC</returns>
		public static List<DateTimeFilter> DateTimeFiltersToUtc(List<DateTimeFilter> dateTimeFilters)
		{
			// Updates each filter in place and returns the same list, so the caller's list is
			// changed as well.
			foreach (DateTimeFilter filter in dateTimeFilters)
			{
				filter.From = DateTimeToUtc(filter.From);
				filter.To = DateTimeToUtc(filter.To);
			}
			return dateTimeFilters;
		}

		/// <summary>
		/// Brings the tab with the caller to front and show the warning message.
		/// </summary>
		/// <param name="caller">Control on a tab, from which this method is called</param>
		/// <param name="rsrcMessageEntry">Warning message resource entry</param>
		/// <param name="controlToFocus">Control to set the focus after showing the message</param>
		public static void BringTabToFrontAndWarning(Control caller, string rsrcMessageEntry, Control controlToFocus)
		{
			// bring appropirate tab to front, if any
			TabPage parentTabPage = FindParentTabPage(caller);
			if (parentTabPage != null)
			{
				// bring the tab that contain a given control to front
				TabControl parentTabControl = parentTabPage.Parent as TabControl;
				// The tab is selected only when the page sits directly in a TabControl.
				if (parentTabControl != null)
					parentTabControl.SelectedTab = parentTabPage;
			}

			// now show a message and make it the current control
			MessageBox.Show(caller, Common.ResourceManager.GetMessage(rsrcMessageEntry), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			controlToFocus.Focus();
		}

		/// <summary>
		/// Finds the parent <see cref="TabPage"/> (recursively) of the given control
		/// </summary>
		/// <param name="child">Control to find a parent tab page for</param>
		/// <returns>A found parent <see cref="TabPage"/> or null, if no parent <see cref="TabPage"/> could be found</returns>
		private static TabPage FindParentTabPage(Control child)
		{
			// if the given control has no parent anymore, then no parent tab page can be found -- return
			if (child.Parent == null)
				return null;
			// cast the parent to TabPage
			// if it is a TabPage, then it must be the our result
			TabPage tp = child.Parent as TabPage;
			if (tp == null)
				// check the next level -- recursion point
				return FindParentTabPage(child.Parent);
			else
				// found it!
				return tp;
		}
	}
}
