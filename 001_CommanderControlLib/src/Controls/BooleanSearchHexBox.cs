/*
 * A hex byte editor for a search field that shows the typed bytes as ASCII text in a tooltip and
 * adjusts double-click selection to one byte's pair of digits. Each text change rebuilds the
 * explanation text, turning zero bytes into spaces, and shows the tooltip while focused; entering
 * with the mouse shows it, while leaving, losing focus or destroying the handle hides it. The
 * tooltip exists only when the VXP library is loaded, so every tooltip path checks for null. A
 * click soon after a double click selects everything; otherwise the caret kept from a
 * one-character selection positions the next double click's selection.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using RennoVia.Controls.HexView;
using VXPLibrary;

namespace CommanderControlLib.Controls
{
    public class BooleanSearchHexBox : HexByteEdit
    {
        VXPTooltip toolTip;
        /// <summary>
        /// Shared HTML template whose {0} placeholder receives the explanation text; the static
        /// constructor loads it once for the type.
        /// </summary>
        private static string strHtmlTemplate = "";
        /// <summary>
        /// Starts at DateTime.MinValue, so the first click can never count as following a double
        /// click.
        /// </summary>
        DateTime lastDoubleClick;
        /// <summary>
        /// Caret position kept from the last click that left a one-character selection.
        /// </summary>
        int cursorPos;
        /// <summary>
        /// Length of a double-click selection: the two hex digits of one byte.
        /// </summary>
        int countDigits;

        static BooleanSearchHexBox()
        {
            strHtmlTemplate = Common.ResourceManager.GetMessage("HexSearchExpressionHTML");
        }
        string explRowText = "";
        public BooleanSearchHexBox()
        {
            InitControls();
        }


        #region Init
        /// <summary>
        /// The tooltip is built only when the VXP library is loaded, with fading off and autohide
        /// off, so it stays up until one of the Hide calls; only SystemException is caught here.
        /// </summary>
        private void InitControls()
        {
            try
            {
                if (Common.LoadedVXPLib)
                {
                    toolTip = new VXPTooltipClass();
                    toolTip.Theme = VXPTooltipTheme.vtThemeYellow;
                    toolTip.FadeHide = 0;
                    toolTip.FadeShow = 0;
                    toolTip.Autohide = false;
                }

                Common.SetCommonFormOptions(this);
                cursorPos = 0;
                countDigits = 2;
            }
            catch (SystemException ee)
            {
                Common.ExplorerManager.OnProcessException(ee);
            }
        }
        #endregion Init

        private void UpdateExplanation()
        {
            try
            {
                explRowText = "";
                byte[] tmpData = HexData;
                // Zero bytes become spaces so the ASCII text holds no NUL characters; for example
                // the bytes 41 00 42 give "A B", and bytes above 127 decode as "?".
                if ((tmpData != null) && (tmpData.Length > 0))
                {
                    for (int i = 0; i < tmpData.Length; i++)
                    {
                        if (tmpData[i] == 0)
                        {
                            tmpData[i] = 32;
                        }
                    }

                    explRowText = Encoding.ASCII.GetString(tmpData);
                }
            }
            catch (Exception ee)
            {
                Common.ExplorerManager.OnProcessException(ee);
            }
        }

        private void ShowToolTip()
        {
            try
            {
                // Nothing is shown when there is no tooltip or the text is only whitespace.
                if ((toolTip != null) && (explRowText.Trim().Length > 0))
                {
                    // The text is fitted to the control's pixel width divided by 7, so a 210-pixel
                    // box allows 30 characters.
                    string tmpText = BooleanSearchTextBox.FixedSize(explRowText, Width / 7);

                    string b = strHtmlTemplate.Replace("{0}", tmpText);
                    toolTip.html.SetSourceText(b);
                    toolTip.html.RecalculateLayout();

                    // Location is in the parent's client coordinates, so converting it through the
                    // parent gives the control's top-left point on the screen.
                    Point pnt = this.Parent.PointToScreen(new Point(this.Location.X, this.Location.Y));
                    toolTip.ShowAt((short)pnt.X, (short)pnt.Y);
                }
            }
            catch (Exception ee)
            {
                Common.ExplorerManager.OnProcessException(ee);
            }
        }

        public void HideToolTip()
        {
            if (toolTip != null)
            {
                toolTip.Hide(true);
            }
        }

        #region TextEvents
        /// <summary>
        /// The explanation is refreshed on every change but shown only while focused, before the
        /// base method raises TextChanged.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            UpdateExplanation();
            if (Focused)
            {
                ShowToolTip();
            }
            base.OnTextChanged(e);
        }
        #endregion TextEvents

        #region Events
        protected override void OnMouseEnter(EventArgs e)
        {
            if (Enabled)
            {
                ShowToolTip();
            }
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            if (toolTip != null)
            {
                toolTip.Hide(true);
            }
            base.OnMouseLeave(e);

        }
        protected override void OnLeave(EventArgs e)
        {
            if (toolTip != null)
            {
                toolTip.Hide(true);
            }
            base.OnLeave(e);
        }
        protected override void OnLostFocus(EventArgs e)
        {
            if (toolTip != null)
            {
                toolTip.Hide(true);
            }
            base.OnLostFocus(e);
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (toolTip != null)
            {
                toolTip.Hide(true);
                toolTip.Destroy();
                toolTip = null;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            try
            {
                // A click within the system double-click interval after a double click is treated
                // as a triple click and selects everything.
                if ((DateTime.Now - lastDoubleClick).TotalMilliseconds <= Convert.ToDouble(SystemInformation.DoubleClickTime))
                {
                    SelectAll();
                }
                // Only a one-character selection updates the stored caret used by the next double
                // click.
                if (SelectionLength == 1)
                {
                    cursorPos = SelectionStart;
                }
                base.OnMouseClick(e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }

        }

        protected override void OnDoubleClick(EventArgs e)
        {
            try
            {
                // Selects two digits around the stored caret; in "4A 3F" a caret of 1 sees a space
                // next, so the selection starts at 0 and covers "4A", a caret of 3 sees "F" next
                // and selects "3F", and at the end of the text the start moves back by one.
                if ((cursorPos + 1) < Text.Length)
                {
                    if (Text[cursorPos + 1].Equals(' '))
                    {
                        this.Select(cursorPos - 1, countDigits);
                    }
                    else
                    {
                        this.Select(cursorPos, countDigits);
                    }
                }
                else
                {
                    this.Select(cursorPos - 1, countDigits);
                }


                // Stamped after the selection so that a quick following click selects everything.
                lastDoubleClick = DateTime.Now;
                base.OnDoubleClick(e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }

        }
        #endregion Events


    }
}
