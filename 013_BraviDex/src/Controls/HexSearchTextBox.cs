/*
 * Text box for hex byte input that shows a tooltip previewing the typed bytes as characters. When
 * the text changes, it is parsed into bytes and turned into preview text, with zero bytes shown as
 * spaces. The preview is wrapped to the control's width, placed into an HTML template from the
 * language manager and shown at the control's top-left corner on screen. The tooltip is shown
 * again on mouse enter and hidden on mouse leave and on losing focus, and exceptions go to the
 * error observer.
 */
using System;
using RennoVia.Controls;
using VXPLibrary;

namespace BraviDex.Controls
{
    public class HexSearchTextBox : RennoVia.Controls.HexView.HexByteEdit
    {
        private VXPTooltip toolTip;
        
        /// <summary>
        /// The template is read once in the static constructor; ShowToolTip replaces its {0}
        /// placeholder with the wrapped preview text.
        /// </summary>
        static readonly string htmlTemplate = "";

        static HexSearchTextBox()
        {
            htmlTemplate = Common.ControlManager.LanguareManager.GetMessage("HexSearchExpressionHTML");
        }

        public HexSearchTextBox()
        {
            try
            {
                // Both fades are zero and autohide is off, so the tooltip appears and disappears
                // at once and stays up until Hide is called. If creation throws a SystemException,
                // toolTip stays null and the show and hide paths skip it.
                toolTip = new VXPTooltipClass();
                toolTip.Theme = VXPTooltipTheme.TooltipTheme_Summer2007;
                toolTip.FadeHide = 0;
                toolTip.FadeShow = 0;
                toolTip.Autohide = false;
            }
            catch (SystemException e)
            {
                Common.ControlManager.ErrorObserver.onError(this, e);
            }
        }

        /// <summary>
        /// Preview text cached by UpdateExplanation and read by ShowToolTip; it is empty for empty
        /// input.
        /// </summary>
        string explRowText = "";

        private void UpdateExplanation()
        {
            try
            {
                if(Text != "")
                {
                    explRowText = DumpToText();
                }
                else
                {
                    explRowText = ""; 
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Splits the text into runs of hex digits, and each run becomes one byte. The inner loop
        /// shifts four bits per digit, skips non-hex characters until the first digit, and ends the
        /// run at the first non-hex character after it; the outer i++ then steps past that
        /// separator. Example "1F 2": '1' gives 1, 'F' gives 31, the space ends the run, then '2'
        /// gives 2, so the result is {0x1F, 0x02}. A run longer than two digits keeps only its low
        /// byte ("1234" gives 0x34). The method returns null when the text has no hex digit.
        /// </summary>
        public byte[] GetDump()
        {
            System.Collections.ArrayList rawData = new System.Collections.ArrayList();
            char[] symb = this.Text.ToCharArray();
            for(int i = 0; i < symb.Length; i++)
            {
                int code = 0;
                bool flag = false;
                while(true)
                {
                    if(('0' <= symb[i])&&(symb[i] <= '9'))
                    {
                        code <<= 4;
                        code += symb[i] - '0';
                        flag = true;
                    }
                    else if(('a' <= symb[i])&&(symb[i] <= 'f'))
                    {
                        code <<= 4;
                        code += symb[i] - 'a' + 10;
                        flag = true;
                    }
                    else if(('A' <= symb[i])&&(symb[i] <= 'F'))
                    {
                        code <<= 4;
                        code += symb[i] - 'A' + 10;
                        flag = true;
                    }
                    else
                    {
                        if(flag)
                        {
                            break;
                        }
                    }
                    i++;
                    if(i == symb.Length)
                    {
                        break;
                    }
                }
                if(flag)
                {
                    rawData.Add((char)code);
                }
            }
            if(rawData.Count > 0)
            {
                byte[] dump = new byte[rawData.Count];
                for(int i = 0; i < rawData.Count; i++)
                {
                    dump[i] = (byte)((char)rawData[i]);
                }
                return dump;
            }
            else
            {
                return null;
            }
        }

        private string DumpToText()
        {
            byte[] dump = GetDump();
            if(dump == null)
            {
                return "";
            }
            
            string res = "";
            for(int i = 0; i < dump.Length; i++)
            {
                // Zero bytes become spaces; any other byte becomes the character with the same
                // code.
                res += ((dump[i] == 0)? (char)' ': (char)dump[i]);
            }
            return res;
        }

        /// <summary>
        /// Inserts "&lt;br&gt;" after every symbInRow counted characters. Anything between '&lt;'
        /// and '&gt;' is not counted, including markup from the template and any such characters in
        /// the preview itself. Example with a row length of 3 and "abcdef": at 'd' the count
        /// reaches 4, so "&lt;br&gt;" goes before it, i jumps back to 'd' and the count restarts at
        /// 1, giving "abc&lt;br&gt;def".
        /// </summary>
        private string FixedSize(string explanation, int symbInRow)
        {
            string str = explanation;
            int curCount = 0;
            bool addCount = true;
            for(int i = 0; i < str.Length; i++)
            {
                if(str[i] == '<')
                {
                    addCount = false;
                }
                else if(str[i] == '>')
                {
                    addCount = true;
                }
                else if(addCount)
                {
                    curCount++;
                    if(curCount > symbInRow)
                    {
                        str = str.Insert(i, "<br>");
                        i += 4;
                        curCount = 1;
                    }
                }

            }
            return str;
        }

        private void ShowToolTip()
        {
            try
            {
                if ((toolTip != null) && (explRowText.Trim().Length > 0))
                {
                    // The row length is the control width divided by 7, so a 140-pixel box wraps
                    // every 20 characters.
                    string tooltipText = FixedSize(explRowText, Width / 7);
                    string tooltip_Text = htmlTemplate.Replace("{0}", tooltipText);
                    toolTip.html.SetSourceText(tooltip_Text);
                    toolTip.html.RecalculateLayout();
                    // Location is relative to Parent, so converting through Parent gives the
                    // control's top-left corner in screen coordinates.
                    System.Drawing.Point pt = Parent.PointToScreen(new System.Drawing.Point(Location.X, Location.Y));
                    toolTip.ShowAt((short)(pt.X), (short)(pt.Y));
                }
            }
            catch(Exception ex)
            {
                Common.ControlManager.ErrorObserver.onError(this, ex);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            try
            {
                // The preview is rebuilt before the tooltip is shown, so the tooltip reflects the
                // new text.
                UpdateExplanation();
                ShowToolTip();
                base.OnTextChanged(e);
            }
            catch(Exception ex)
            {
                Common.ControlManager.ErrorObserver.onError(this, ex);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            try
            {
                ShowToolTip();
                base.OnMouseEnter(e);
            }
            catch(Exception ex)
            {
                Common.ControlManager.ErrorObserver.onError(this, ex);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            try
            {
                if(toolTip != null)
                {
                    toolTip.Hide(true);
                }
                base.OnMouseLeave(e);
            }
            catch(Exception ex)
            {
                Common.ControlManager.ErrorObserver.onError(this, ex);
            }
        }
        
        protected override void OnLeave(EventArgs e)
        {
            try
            {
                if(toolTip != null)
                {
                    toolTip.Hide(true);
                }
                base.OnLeave(e);
            }
            catch(Exception ex)
            {
                Common.ControlManager.ErrorObserver.onError(this, ex);
            }
        }
    }
}
