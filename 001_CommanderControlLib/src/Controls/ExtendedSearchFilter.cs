using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Editor of a list of date filters: each filter joins a kind of date and a range to the
    /// others by an operator. With fileDates the kinds are those of files (created, modified,
    /// accessed, changed, deleted), otherwise those of messages (created, modified, sent, received,
    /// deleted).
    /// </summary>
    public class ExtendedSearchFilter : UserControl
    {
        private readonly ListBox listBoxFilters = new ListBox();
        private readonly ComboBox comboBoxOperator = new ComboBox();
        private readonly ComboBox comboBoxDateType = new ComboBox();
        private readonly DateTimePicker pickerFrom = new DateTimePicker();
        private readonly DateTimePicker pickerTo = new DateTimePicker();

        public ExtendedSearchFilter(bool fileDates)
        {
            Size = new Size(632, 132);
            eTypesOfDates[] types = fileDates
                ? new[] { eTypesOfDates.AnyDate, eTypesOfDates.Created, eTypesOfDates.Modified, eTypesOfDates.LastAccessed, eTypesOfDates.LastChanges, eTypesOfDates.Deleted }
                : new[] { eTypesOfDates.AnyDate, eTypesOfDates.Created, eTypesOfDates.Modified, eTypesOfDates.Sent, eTypesOfDates.Received, eTypesOfDates.Deleted };
            foreach (eOperators op in Enum.GetValues(typeof(eOperators)))
                comboBoxOperator.Items.Add(op);
            foreach (eTypesOfDates type in types)
                comboBoxDateType.Items.Add(type);
            comboBoxOperator.SelectedItem = eOperators.Or;
            comboBoxDateType.SelectedItem = eTypesOfDates.AnyDate;
            comboBoxOperator.DropDownStyle = comboBoxDateType.DropDownStyle = ComboBoxStyle.DropDownList;

            listBoxFilters.Bounds = new Rectangle(0, 0, 632, 100);
            listBoxFilters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxOperator.Bounds = new Rectangle(0, 106, 80, 21);
            comboBoxDateType.Bounds = new Rectangle(86, 106, 110, 21);
            pickerFrom.Bounds = new Rectangle(202, 106, 150, 21);
            pickerTo.Bounds = new Rectangle(358, 106, 150, 21);
            pickerFrom.Format = pickerTo.Format = DateTimePickerFormat.Custom;
            pickerFrom.CustomFormat = pickerTo.CustomFormat = Common.Config.DateTimeFormat;
            Button buttonAdd = new Button();
            Button buttonRemove = new Button();
            buttonAdd.Text = "+";
            buttonRemove.Text = "-";
            buttonAdd.Bounds = new Rectangle(514, 105, 40, 23);
            buttonRemove.Bounds = new Rectangle(560, 105, 40, 23);
            buttonAdd.Click += buttonAdd_Click;
            buttonRemove.Click += delegate
            {
                if (listBoxFilters.SelectedIndex >= 0)
                    listBoxFilters.Items.RemoveAt(listBoxFilters.SelectedIndex);
            };
            Control[] editors = { comboBoxOperator, comboBoxDateType, pickerFrom, pickerTo, buttonAdd, buttonRemove };
            foreach (Control editor in editors)
                editor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Controls.Add(listBoxFilters);
            Controls.AddRange(editors);
        }

        /// <summary>The filters in the list (copies are kept, so a list set here is not changed).</summary>
        public List<DateTimeFilter> SearchFilters
        {
            get
            {
                List<DateTimeFilter> filters = new List<DateTimeFilter>();
                foreach (DateTimeFilter filter in listBoxFilters.Items)
                    filters.Add(filter);
                return filters;
            }
            set
            {
                listBoxFilters.Items.Clear();
                if (value != null)
                    foreach (DateTimeFilter filter in value)
                        listBoxFilters.Items.Add(Copy(filter));
            }
        }

        private static DateTimeFilter Copy(DateTimeFilter filter)
        {
            DateTimeFilter copy = new DateTimeFilter();
            copy.OperatorID = filter.OperatorID;
            copy.TypeOfDateID = filter.TypeOfDateID;
            copy.From = filter.From;
            copy.To = filter.To;
            return copy;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            DateTimeFilter filter = new DateTimeFilter();
            filter.OperatorID = (int)(eOperators)comboBoxOperator.SelectedItem;
            filter.TypeOfDateID = (int)(eTypesOfDates)comboBoxDateType.SelectedItem;
            filter.From = pickerFrom.Value;
            filter.To = pickerTo.Value;
            listBoxFilters.Items.Add(filter);
        }
    }
}
