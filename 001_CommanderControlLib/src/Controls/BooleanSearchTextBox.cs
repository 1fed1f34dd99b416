/*
 * A single-line rich text box that checks a search expression as it is typed and shows the result
 * in an HTML tooltip. In Text and Boolean modes the text goes to a native parser, which hands its
 * result back through a string receiver callback; Boolean mode first rejects a set of symbols.
 * Regex mode asks a native checker instead. UpdateExplanation sets the valid flag and the
 * explanation text, and ShowToolTip wraps that text into rows and puts it into the template for
 * the mode. Text changes and mouse entry run this pair; leaving, focus loss and handle destruction
 * hide the tooltip. A context menu offers cut, copy, paste and select all, enabled from the
 * selection, the text and the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using UtilsLib.Native;

using P2CModel.NativeWrappers;
using P2CModel.Tasks.Helpers;

using VXPLibrary;
using ViewersLib.Generic.Utils;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Validity and explanation are kept per instance, but the HTML templates and not-valid
    /// messages are static and shared by every instance.
    /// </summary>
    public class BooleanSearchTextBox : RichTextBox
    {

        // Boolean Search Expression Parser
        [DllImport("P2CNative", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ParseBooleanExpression(string expression, StringReceiverHandler receiverHandler);

        /// <summary>
        /// The native checker writes into isRegexExpr whether the text is a valid regular
        /// expression; the returned pointer goes to BaseNativeException.Dispatch, as the parser's
        /// does.
        /// </summary>
        [DllImport("P2CNative", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CheckRegexExpression(string expression, ref Boolean isRegexExpr);

        /// <summary>
        /// Created only when Common.LoadedVXPLib is set and set to null when the handle is
        /// destroyed, so every tooltip call first checks it for null.
        /// </summary>
        VXPTooltip toolTip;

        private static string strBoolHtmlTemplate = "";

        private static string strRegexHtmlTemplate = "";
        
        /// <summary>
        /// The template ShowToolTip fills, switched by UpdateExplanation after each update; being
        /// static, a switch made by one instance applies to all of them.
        /// </summary>
        private static string strCurrentHtmlTemplate = "";

        private static string strBoolNotValid = "";

        private static string strRegexNotValid = "";

        /// <summary>
        /// Text put into the template: the parser's output, the regex itself, or a not-valid
        /// message.
        /// </summary>
        private string explRowText = "";

        /// <summary>
        /// Result of the last check; forced to true in PreconfiguredBooleans mode, where no check
        /// runs.
        /// </summary>
        private bool valid = false;

        private SearchModesEnum searchMode;

        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        /// <summary>
        /// Substrings that make an expression invalid in Boolean mode only; "&amp;&amp;" and "||"
        /// are two-character entries, so a single "&amp;" or "|" passes this check.
        /// </summary>
        private string[] textSearchWrongSymbols = { "+", "-", "&&", "||", "!", "{", "}", "[", "]", "^", "\"", "~", "*", "?", ":", "\\" };

        /// <summary>
        /// Receives the string the native parser delivers through its callback; a null String after
        /// parsing means the expression was rejected.
        /// </summary>
        private StringReceiverBase stringReceiver = new UniStringReceiver();

        /// <summary>
        /// Time of the last double-click, read by OnMouseClick; its default value lies far in the
        /// past, so clicks before any double-click are unaffected.
        /// </summary>
        private DateTime lastDoubleClick;

        /// <summary>
        /// Loads the templates and messages once for all instances; the current template starts as
        /// the Boolean one.
        /// </summary>
        static BooleanSearchTextBox()
        {
            strBoolHtmlTemplate = Common.ResourceManager.GetMessage("BooleanSearchExpressionHTML");
            strRegexHtmlTemplate = Common.ResourceManager.GetMessage("RegularSearchExpressionHTML");
            strCurrentHtmlTemplate = strBoolHtmlTemplate;

            strBoolNotValid = Common.ResourceManager.GetMessage("BooleanSearchNotValid");
            strRegexNotValid = Common.ResourceManager.GetMessage("RegexSearchNotValid");
        }

        public BooleanSearchTextBox()
        {
            InitControls();
        }

        /// <summary>
        /// A SystemException at any step goes to the explorer's handler, and the steps after it do
        /// not run.
        /// </summary>
        private void InitControls()
        {
            try
            {
                // Without the tooltip library toolTip stays null; checking still runs, but nothing
                // is shown.
                if (Common.LoadedVXPLib)
                {
                    toolTip = new VXPTooltip();
                    
                    // Setup visual settings of tooltip
                    toolTip.Theme = VXPTooltipTheme.vxpttAttentionBig;
                    toolTip.FadeHide = 0;
                    toolTip.FadeShow = 0;
                    toolTip.Autohide = false;  
                }

                Common.SetCommonFormOptions(this);

                this.Multiline = false;
                this.DetectUrls = false;

                // Cut, copy and select all start disabled until OnSelectionChanged or
                // OnTextChanged enables them; paste follows the clipboard at construction.
                cutToolStripMenuItem = new ToolStripMenuItem();
                copyToolStripMenuItem = new ToolStripMenuItem();
                pasteToolStripMenuItem = new ToolStripMenuItem();
                selectAllToolStripMenuItem = new ToolStripMenuItem();

                cutToolStripMenuItem.Text = Common.Model.ResourceManager.GetHeader("BooleanSearchTextBox.cutToolStripMenuItem");
                cutToolStripMenuItem.Enabled = false;
                cutToolStripMenuItem.Click += new EventHandler(cutToolStripMenuItem_Click);

                copyToolStripMenuItem.Text = Common.Model.ResourceManager.GetHeader("BooleanSearchTextBox.copyToolStripMenuItem");
                copyToolStripMenuItem.Enabled = false;
                copyToolStripMenuItem.Click += new EventHandler(copyToolStripMenuItem_Click);

                pasteToolStripMenuItem.Text = Common.Model.ResourceManager.GetHeader("BooleanSearchTextBox.pasteToolStripMenuItem");
                pasteToolStripMenuItem.Enabled = Clipboard.ContainsText();
                pasteToolStripMenuItem.Click += new EventHandler(pasteToolStripMenuItem_Click);

                selectAllToolStripMenuItem.Text = Common.Model.ResourceManager.GetHeader("BooleanSearchTextBox.selectAllToolStripMenuItem");
                selectAllToolStripMenuItem.Enabled = false;
                selectAllToolStripMenuItem.Click += new EventHandler(selectAllToolStripMenuItem_Click);

                this.ContextMenuStrip = new ContextMenuStrip();
                this.ContextMenuStrip.Items.AddRange(new ToolStripItem[] { cutToolStripMenuItem,
                                                                           copyToolStripMenuItem,
						                                                   pasteToolStripMenuItem,
                                                                           new ToolStripSeparator(),
						                                                   selectAllToolStripMenuItem});
            }
            catch (SystemException exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Breaks an HTML string into rows of at most symbInRow visible characters by inserting
        /// "&lt;br&gt;", not counting anything between '&lt;' and '&gt;'. For "abcdef" with
        /// symbInRow 3, 'd' is the fourth visible character, so the result is "abc&lt;br&gt;def". A
        /// '&lt;' with no closing '&gt;' stops all counting after it, and a symbInRow of zero or
        /// less puts "&lt;br&gt;" before every visible character.
        /// </summary>
        public static string FixedSize(string explanation, int symbInRow)
        {
            string fixedExpl = explanation;
            int _symbInRow = 0;
            bool ok = true;

            for (int j = 0; j < fixedExpl.Length; j++)
            {
                if (fixedExpl[j] == '<') { ok = false; }
                else if (fixedExpl[j] == '>') { ok = true; }
                else if (ok == true)
                {
                    _symbInRow++;
                    if (_symbInRow > symbInRow)
                    {
                        // Inserting at j moves the current character four places right. The loop
                        // skips over "<br>" and the moved character, which is counted as the
                        // first of the new row.
                        fixedExpl = fixedExpl.Insert(j, "<br>");
                        j += 4;
                        _symbInRow = 1;
                    }
                }
            }

            return fixedExpl;
        }

        /// <summary>
        /// Text and Boolean modes both run this method, but only Boolean mode checks symbols: "cat
        /// &amp;&amp; dog" is marked invalid there without any native call, while Text mode sends
        /// it to the parser.
        /// </summary>
        private void UpdateBoolExplanation()
        {
            // Parsing logical text expression
            stringReceiver.String = null;

            // Some default Windows boolean operators (+ - & ! ( ) { } [ ] ^ " ~ * ? : \) is not appropriate in boolean mode.
            if (searchMode == SearchModesEnum.Boolean)
            {
                valid = true;
                foreach (string str in textSearchWrongSymbols)
                {
                    if (this.Text.Contains(str))
                    {
                        valid = false; break;
                    }
                }

                if (!valid)
                {   // Show appropriate tooltip.                    
                    // Because valid is false here, SetExplRowText ignores the text and stores the
                    // not-valid message.
                    SetExplRowText(this.Text); return;
                }
            }

            // invoke native functionality to parse text expression
            BaseNativeException.Dispatch(ParseBooleanExpression(this.Text, stringReceiver.ReceiveHandler));

            // The receiver was cleared before the call, so a parser that never calls back reads as
            // invalid and not as the previous result.
            valid = stringReceiver.String != null;

            SetExplRowText(stringReceiver.String);            
        }

        /// <summary>
        /// The given text is used only when valid is already true, so callers must set valid first.
        /// </summary>
        private void SetExplRowText(string text)
        {
            if (valid) { explRowText = text; return; }
                                    
            explRowText = strBoolNotValid;
        }

        /// <summary>
        /// valid is written by the native checker. Empty text gets the not-valid message but keeps
        /// whatever valid the checker set.
        /// </summary>
        private void UpdateRegexExplanation()
        {
            BaseNativeException.Dispatch(CheckRegexExpression(this.Text, ref valid));

            if (valid && this.Text != "")
            {
                explRowText = this.Text;
                return;
            }            

            explRowText = strRegexNotValid;
        }

        /// <summary>
        /// Does nothing without a tooltip or with a blank explanation. Each row is Width / 7
        /// visible characters, so a box 210 pixels wide gives rows of 30. The text replaces "{0}"
        /// through Replace, so other braces in the template need no escaping.
        /// </summary>
        public void ShowToolTip()
        {
            if (toolTip != null && explRowText.Trim().Length > 0)
            {
                // Only COM failures from the tooltip are swallowed, which leaves it unshown; other
                // exceptions reach the caller's handler.
                try
                {
                    string fixedExplRow = FixedSize(explRowText, this.Width / 7);
                    
                    string resultHtml = strCurrentHtmlTemplate.Replace("{0}", fixedExplRow);

                    toolTip.html.SetSourceText(resultHtml);
                    toolTip.html.RecalculateLayout();

                    // Location is in parent coordinates, so converting through Parent gives the
                    // box's top-left corner on screen, where the tooltip is anchored.
                    System.Drawing.Point p = Parent.PointToScreen(new System.Drawing.Point(Location.X, Location.Y));
                    toolTip.ShowAt((short)(p.X), (short)(p.Y));
                }
                catch (System.Runtime.InteropServices.COMException)
                {

                }
            }
        }

        public void HideToolTip()
        {
            if (toolTip != null)
            {
                toolTip.Hide(true);
            }
        }

        /// <summary>
        /// Refreshes valid and the explanation for Text, Boolean and Regex; in any other mode
        /// neither changes. The template is switched after the update, so the next ShowToolTip
        /// matches the mode.
        /// </summary>
        public void UpdateExplanation()
        {
            if (searchMode == SearchModesEnum.Text || searchMode == SearchModesEnum.Boolean)
            {
                UpdateBoolExplanation();
                strCurrentHtmlTemplate = strBoolHtmlTemplate;
            }
            else if (searchMode == SearchModesEnum.Regex)
            {
                UpdateRegexExplanation();
                strCurrentHtmlTemplate = strRegexHtmlTemplate;
            }
        }

        public bool Valid
        {
            get { return valid; }
        }

        /// <summary>
        /// Setting the mode does not recheck the text; the next text change or mouse entry does.
        /// </summary>
        public SearchModesEnum SearchMode
        {
            get { return searchMode; }
            set { searchMode = value; }
        }

        /// <summary>
        /// Checking runs before base.OnTextChanged raises TextChanged, so handlers that read Valid
        /// see the new result. The tooltip appears only while the box has focus, so text set from
        /// code while unfocused is checked without a popup.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            try
            {
                // Update regex or boolean explanation.
                
                if (searchMode != SearchModesEnum.PreconfiguredBooleans)
                {
                    UpdateExplanation();

                    if (this.Focused)
                    {
                        ShowToolTip();
                    }
                }
                else
                {
                    // Preconfigured searches skip checking and count as valid; the explanation and
                    // tooltip stay as they were.
                    valid = true;
                }

                if (this.Text.Length > 0) 
                {
                    // Select all is offered only while there is text.
                    selectAllToolStripMenuItem.Enabled = true; 
                }
                else 
                {
                    selectAllToolStripMenuItem.Enabled = false;
                }

                base.OnTextChanged(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Shows the tooltip for any enabled box under the pointer, focused or not, and refreshes
        /// paste because the clipboard may have changed since the last check.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            try
            {
                // Update regex or boolean explanation.
                if (searchMode != SearchModesEnum.PreconfiguredBooleans)
                {
                    UpdateExplanation();

                    if (this.Enabled)
                    {
                        ShowToolTip();
                    }
                }
                else
                {
                    valid = true;
                }
                if (Clipboard.ContainsText())
                {
                    pasteToolStripMenuItem.Enabled = true;
                }
                else
                {
                    pasteToolStripMenuItem.Enabled = false;
                }

                base.OnMouseEnter(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            try
            {
                if (toolTip != null)
                {
                    toolTip.Hide(true); 
                }
 
                base.OnMouseLeave(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Gaining focus selects the whole expression, so typing replaces it.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            try
            {
                this.SelectAll();
                
                 base.OnGotFocus(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Hiding on leave as well as on focus loss and mouse exit also closes the tooltip when
        /// focus moves away by keyboard.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            try
            {
                if (toolTip != null)
                {
                    toolTip.Hide(true);
                }

                base.OnLeave(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            try
            {
                if (toolTip != null)
                {
                    toolTip.Hide(true);
                }

                base.OnLostFocus(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Releases the tooltip with the window; only the constructor creates it, so a recreated
        /// handle has no tooltip.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                if (toolTip != null)
                {
                    toolTip.Hide(true);
                    toolTip.Destroy();
                    toolTip = null;
                }

                base.OnHandleDestroyed(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Cut and copy are offered only while text is selected.
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            try
            {
                if (this.SelectionLength > 0)
                {
                    cutToolStripMenuItem.Enabled = true;
                    copyToolStripMenuItem.Enabled = true;
                }
                else
                {
                    cutToolStripMenuItem.Enabled = false;
                    copyToolStripMenuItem.Enabled = false;
                }

                base.OnSelectionChanged(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Ctrl+V and Shift+Insert paste plain text over the selection and return true, so the base
        /// class does not paste as well; with no text on the clipboard they fall through to it. The
        /// flag sums are the Insert and Delete keys: Back 8 + MButton 4 + LButton 1 + Space 32 = 45
        /// (Insert), and RButton 2 in place of LButton gives 46 (Delete).
        /// </summary>
        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            bool result = false;
            try
            {
                //add necessary code in order to update paste option
                //at menu which appears by mouse-right-button clicking
                //for all operations we process in ontextchanged event
                if (keyData == (Keys.Control | Keys.V) ||
                    keyData == (Keys.Back | Keys.MButton | Keys.LButton |
                                Keys.Shift                  | Keys.Space)) 
                {
                    //control-v 
                    //shift-insert                
                    if(Clipboard.ContainsText())
                    {
                        // Setting SelectedText raises TextChanged, so pasted text is checked like
                        // typed text.
                        this.SelectedText = Clipboard.GetText();
                        return true;     
                    }
                }
                else if (
                    keyData == (Keys.Control        | Keys.C) ||  //control-c
                    keyData == (Keys.Back           | Keys.Control | Keys.MButton |
                                Keys.LButton        | Keys.Space)  ||//control-insert
                    keyData == (Keys.Control        | Keys.X)  ||   //control-x
                    keyData == (Keys.Back           | Keys.MButton | Keys.Shift |
                                Keys.RButton        | Keys.Space))  //shift-delete
                {
                    //control-c
                    //control-insert
                    //control-x
                    //shift-delete
                    if (Clipboard.ContainsText())
                    {
                        // For the copy and cut keys the paste item is enabled when the clipboard
                        // holds text; the key itself is still handled by the base class below.
                        pasteToolStripMenuItem.Enabled = true;
                    }
                }
                result = base.ProcessCmdKey(ref m, keyData);               
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }

            return result;
        }

        /// <summary>
        /// A click within the system double-click time after a double-click selects all, so a
        /// triple click selects the whole expression.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            try
            {
                if ((DateTime.Now - lastDoubleClick).TotalMilliseconds <= Convert.ToDouble(SystemInformation.DoubleClickTime))
                {
                    SelectAll();
                }
                
                base.OnMouseClick(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            try
            {
                lastDoubleClick = DateTime.Now;                
                base.OnDoubleClick(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Clearing the selection raises TextChanged, which checks the remaining text again.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedText != "")
                {
                    Clipboard.SetText(this.SelectedText);
                    this.SelectedText = "";
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedText != "")
                {
                    Clipboard.SetText(this.SelectedText);
                    pasteToolStripMenuItem.Enabled = true;
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Plain text replaces the selection, as with Ctrl+V.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (Clipboard.ContainsText())
                {
                    this.SelectedText = Clipboard.GetText();
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Focus();
                this.SelectAll();
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }
    }
}
