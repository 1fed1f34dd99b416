using System;
using System.Drawing;
using System.Windows.Forms;
using MeldeRa.Models;

namespace MeldeRa
{
	/// <summary>
	/// Using <see cref="System.Windows.Forms.CheckBox"/> is heavy, so i create this special lighter check box.
	/// </summary>
	public class CellCheckBox : Cell
	{
		private string m_Caption;
		private bool m_bAutoChangeValueOfSelectedCells=false;

                /// <summary>
                /// Creates a checkbox with a caption.
                /// </summary>
                /// <param name="p_Caption">Represents the text associated with this control.</param>
                /// <param name="p_InitialValue">If true, the check box is in the checked state; otherwise, false.</param>
                public CellCheckBox(string p_Caption, bool p_InitialValue)
		{
			// Clicks and the space bar toggle the value directly, so the grid's own editor is
			// turned off for this cell.
			EditableMode=EditableMode.None;
			ImageAlignment=ContentAlignment.MiddleLeft;
			m_Caption=p_Caption;
			// The model holds a bool, so the Checked getter can cast Value without a type check;
			// setting Value to a non-bool would make that cast throw.
			Model=new ModelBase(typeof(bool), false);
			Value=p_InitialValue;
		}

                /// <summary>
                /// Create a simple checkbox without caption.
                /// </summary>
                /// <param name="p_InitialValue">If true, the check box is in the checked state; otherwise, false.</param>
                public CellCheckBox(bool p_InitialValue):this("", p_InitialValue)
		{
			// Runs after the captioned constructor, so it overrides MiddleLeft: with no caption
			// the box is centred in the cell.
			ImageAlignment=ContentAlignment.MiddleCenter;
		}

                /// <summary>
                /// Represents whether checkbox is enabled, and so editable.
                /// </summary>
                private bool m_bCheckEnable = true;
                public bool CheckEnable
                {
                    get { return m_bCheckEnable; }
                    set { m_bCheckEnable = value; }
                }

                /// <summary>
                /// Represents whether cell is currently checked (represents its value).
                /// </summary>
                public bool Checked
                {
                        // Reads Value even when the model is missing or not editable, but the
                        // setter below writes nothing in those cases, so setting Checked can leave
                        // the value unchanged.
                        get { return (bool)Value; }
                        set
                        {
                                if (Model != null && Model.EnableEdit)
                                {
                                        Model.SetCellValue(this, value);					
                                }
                        }
                }


                /// <summary>
                /// Represents the text associated with this cell.
                /// </summary>
                public string Caption
                {
                        get { return m_Caption; }
                        set { m_Caption = value; }
                }

                /// <summary>
                /// Represents the text that needs to be displayed.
                /// </summary>
                public override string DisplayText
                {
                        // The grid paints the caption as text and the check mark as the cell
                        // image, which RefreshStatus sets.
                        get { return m_Caption; }
                }

                /// <summary>
                /// Represents if when cell is selected (from mouse) will be changed value of all selected cells that are checkboxes
                /// to the same value as this, by default false
                /// </summary>
                public bool AutoChangeValueOfSelectedCells
                {
                        get { return m_bAutoChangeValueOfSelectedCells; }
                        set { m_bAutoChangeValueOfSelectedCells = value; }
                }

                /// <summary>
                /// Disabled boxes have no hover variant, so p_bIsSelected is ignored when
                /// p_bIsCheckEnable is false.
                /// </summary>
                public static Image GetImageForState(bool p_Checked, bool p_bIsSelected, bool p_bIsCheckEnable)
                {
                        if (p_bIsCheckEnable)
                        {
                                if (p_Checked)
                                        if (p_bIsSelected)
                                                return GridImage.CheckBoxCheckedSel;
                                        else
                                                return GridImage.CheckBoxChecked;
                                else
                                if (p_bIsSelected)
                                        return GridImage.CheckBoxUnCheckedSel;
                                else
                                        return GridImage.CheckBoxUnChecked;
                        }
                        else
                        {
                                if (p_Checked)
                                        return GridImage.CheckBoxCheckedDisable;
                                else
                                        return GridImage.CheckBoxUnCheckedDisable;
                        }
                }


                /** How do checkboxes work
                *
                * Each box have:
                *  value: true or false
                *  and variants of appearance: checked, unchecked, disabled:
                *   GridImage.CheckBoxCheckedDisable
                *   GridImage.CheckBoxChecked
                *   GridImage.CheckBoxUnCheckedDisable
                *   GridImage.CheckBoxUnChecked
                *   GridImage.CheckBoxCheckedSel
                *   GridImage.CheckBoxUnCheckedSel
                *  Variants of appearance are choosen in method RefreshStatus() that is called from 
                *  InvokePaint() before every repaint.
                *
                *  To enable checking and unchecking by mouse and by keyboard there are event handlers:
                *   InvokeMouseEnter(),
                *   InvokeMouseLeave(),
                *   InvokeClick(),
                *   InvokeKeyPress(KeyPressEventArgs) - where there is condition for " "
                *  They call InvokeInvalidate() and repaint, or Checked = !Checked;
                */
                private void RefreshStatus()
                {
                        bool curMouse = false;
                        // Here "selected" means only that the mouse is over this cell; it is not
                        // the grid's selection.
                        if (Grid != null && Grid.CellUnderMouse == this)
                                curMouse = true;
                        // Selected by hover, value and enabled state; for example, a checked,
                        // enabled cell under the mouse shows CheckBoxCheckedSel.
                        Image = GetImageForState(Checked, curMouse, CheckEnable);
                }

                /// <summary>
                /// Calls this when mouse enters this cell, i.e. to change color (for example).
                /// </summary>
                /// <param name="e">See <see cref="EventArgs"/>.</param>
                public override void InvokeMouseEnter(EventArgs e)
                {
                        base.InvokeMouseEnter(e);
                        // The image depends on whether the mouse is over the cell, so entering and
                        // leaving must force a repaint for RefreshStatus to choose the new image.
                        InvokeInvalidate();
                }

                /// <summary>
                /// Calls this when mouse leaves this cell, i.e. to change color (for example).
                /// </summary>
                /// <param name="e">See <see cref="EventArgs"/>.</param>
                public override void InvokeMouseLeave(EventArgs e)
                {
                        base.InvokeMouseLeave(e);
                        InvokeInvalidate();
                }

		/// <summary> Calls this to invoke Paint event, i.e. to paint itself.</summary>
		/// <param name="e"><see cref="PaintEventArgs">Args of event</see></param>
		/// <param name="p_AbsoluteRectangle">Abosulte rectangle (rectangle relative to form borders (not to grid, panel or other composite object, or single cell)). Because rectangles can be transformed only in sense of moving in coordinate system, one needs some absolute rectangle to calculate positions </param>
                /// <param name="p_bChekIfIsRegion">Must equal "true" if cell is wider than what is visible, to avoid exception (when setting CliPRectangles)</param>
                public override void InvokePaint(PaintEventArgs e, Rectangle p_AbsoluteRectangle, bool p_bChekIfIsRegion)
                {
                        // Must run before the base paint, because the base draws whichever Image
                        // is set at that moment.
                        RefreshStatus();
                        base.InvokePaint(e, p_AbsoluteRectangle, p_bChekIfIsRegion);
                }

                private void UIChangeChecked()
                {
                        if (CheckEnable)
                        {
                                // The value is toggled first, so the other selected cells copy the
                                // new value, not the old one.
                                Checked = !Checked;

                                if ((Grid != null) && AutoChangeValueOfSelectedCells)
                                {
                                        // Only other enabled CellCheckBox cells are changed; each
                                        // one is set to this cell's new value, not toggled, so a
                                        // mixed selection ends up uniform.
                                        foreach (Cell cell in Grid.Selection)
                                                if ((cell != this) && (cell is CellCheckBox))
                                                {
                                                        CellCheckBox cb = (CellCheckBox)cell;
                                                        if (cb.CheckEnable)
                                                                cb.Checked = Checked;
                                                }
                                }
                        }
                }

                /// <summary>
                /// It changes its value when is clicked.
                /// </summary>
                public override void InvokeClick()
                {
                        base.InvokeClick();
                        UIChangeChecked();
                }

                /// <summary>
                /// It changes its value when space bar is pressed.
                /// </summary>
                /// <param name="e">See <see cref="KeyPressEventArgs"/>.</param>
                public override void InvokeKeyPress(KeyPressEventArgs e)
                {
                        base.InvokeKeyPress(e);

                        // Only the space bar toggles; every other key is left to the base
                        // handling.
                        if (e.KeyChar == ' ')
                                UIChangeChecked();
                }
	}
}
