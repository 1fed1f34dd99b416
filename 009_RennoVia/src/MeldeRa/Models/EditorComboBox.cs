/*
 * Supplies a drop-down editor for a cell: it creates a ComboBoxEx tied back to this editor, fills
 * it from StandardValues when editing starts, and returns the box's EditObject as the edited
 * value.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MeldeRa.Models
{
	public class EditorComboBox : EditorControlBase
	{
        public EditorComboBox()
        {
        }

        public override Control CreateEditorControl()
        {
            MeldeRa.Controls.ComboBoxEx cb = new MeldeRa.Controls.ComboBoxEx();
            cb.Editor = this;
            return cb;
        }

		/// <summary>
		/// Convert current editor control
		/// </summary>
		public MeldeRa.Controls.ComboBoxEx ComboBox
		{
			get { return (MeldeRa.Controls.ComboBoxEx)EditControl; }
		}

		public override void StartEdit(Cell p_Cell, object p_StartEditValue)
		{
			base.StartEdit(p_Cell, p_StartEditValue);

            // Items stays null when StandardValues is null; otherwise the values are copied into a
            // new ArrayList.
            ArrayList items = null;
            ICollection standardValues = StandardValues;
			if (standardValues != null)
			{
                items = new ArrayList(standardValues);
            }

            ComboBox.Items = items;
			
  			// Free typing is allowed only when the value type supports string conversion.
  			if (SupportStringConversion)
			{
				ComboBox.ReadOnlyTextBox = false;
			} 
			else 
			{
				ComboBox.ReadOnlyTextBox = true;
			}
			
			// A start value passed in wins over the cell's current value.
			if (p_StartEditValue != null)
			{
				ComboBox.EditObject = p_StartEditValue;
			} 
			else 
			{
				ComboBox.EditObject = p_Cell.Value;
			}

			ComboBox.SelectAllDisplayText();
		}

        
		public override object GetEditedValue()
		{
			return ComboBox.EditObject;
		}
    }
}
