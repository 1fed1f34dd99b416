/*
 * Shows one e-mail message in a read-only viewer: subject, sender and recipient lines on top, and
 * a body area whose content is picked by toolbar page buttons (RFC header, text, RTF, rendered
 * HTML, raw HTML, attachments). ShowEmail swaps the displayed message, fills the subject and
 * sender lines at once, and either calls FillData directly or, for a message not yet read,
 * disables the toolbar and starts reading; the message's Update event later brings FillData onto
 * the UI thread. FillData builds the recipient lines, enables only the pages the message has data
 * for, checks one page and lets UpdateViews load that body into one of three stacked body
 * controls. Copy, Select All and the shared context menu act on the control last entered, and the
 * virtual On… methods let derived classes add attachment filling, menu items and parameter
 * handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Text;
using Encoding = System.Text.Encoding;
using System.Windows.Forms;
using System.IO;

using SessionsWrapper;
using dorlafen.Interfaces.Gui;
using dorlafen.Interfaces.Email;
using System.Globalization;

using UtilsLib.Generic;
using dorlafen.Interfaces;

namespace BraviDex.Controls.Email
{
    /// <summary>
    /// Base viewer control; derived classes plug in through the protected virtual hooks and the
    /// protected fields, which include the offsets of names and addresses inside the header text
    /// boxes.
    /// </summary>
    public class EmailBaseControl : UserControl
    {
        public delegate void SelfHideDelegate();
        /// <summary>
        /// Raised on the UI thread after the displayed message reports that it was disposed, so the
        /// owner can hide this viewer.
        /// </summary>
        public event SelfHideDelegate SelfHide;

        public delegate void HideThumbnailsRequestDelegate();
        /// <summary>
        /// Raised by ShowEmail before any state is reset, and only when its cleanThumbnails
        /// argument is true.
        /// </summary>
        public event HideThumbnailsRequestDelegate HideThumbnailsRequest;

        /// <summary>
        /// Remembers where one recipient's name and address start inside the To, CC or BCC text, so
        /// a position in that text can be mapped back to the recipient.
        /// </summary>
        public class RecipientData
        {
            public readonly IRecipient Recipient;
            /// <summary>
            /// Offset of the first name character in the built recipient string, or -1 when the
            /// recipient has no name.
            /// </summary>
            public readonly int NameIndex;
            /// <summary>
            /// Offset of the first address character, just after the '&lt;', or -1 when the
            /// recipient has no address.
            /// </summary>
            public readonly int EmailIndex;

            public RecipientData(IRecipient recipient, int nameIndex, int emailIndex)
            {
                this.Recipient = recipient;
                this.NameIndex = nameIndex;
                this.EmailIndex = emailIndex;
            }
        }

        /// <summary>
        /// Page buttons in fallback order for choosing a page when the previous one is unavailable;
        /// the constructor reorders them to HTML, RTF, Text, RFC, Raw HTML, Attachments.
        /// </summary>
        protected List<ToolStripItem> bodyItems = new List<ToolStripItem>();
        protected readonly IGuiManager guiManager;

        /// Email RTF Control

        protected readonly EmailRTFControl emailRTFControl;
        
        /// Attach Control

        protected readonly EmailAttachControl emailAttachControl;

        protected readonly EmailHTMLControl emailHTMLControl;

        /// <summary>
        /// The message being shown; Unhook sets it to null, so it is null after a disposal and
        /// while ShowEmail switches messages.
        /// </summary>
        protected IEmailMessage emailMessage;

        /// <summary>
        /// Page that was checked for the previous message, captured by ShowEmail so FillData can
        /// keep the same page when the new message has it.
        /// </summary>
        protected ToolStripButton lastCheckedItem;
        
        /// <summary>
        /// Control last entered by the user; Copy, SelectAll and the context menu all act on it,
        /// and null means the menu does not open.
        /// </summary>
        protected Control currentSelectedControl;

        /// <summary>
        /// One menu shared by the five header boxes and the attachment and RTF body controls;
        /// contextMenu_Opening decides per opening which items are shown.
        /// </summary>
        protected readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        
        protected readonly ToolStripMenuItem menuItemCopy;

        protected readonly ToolStripMenuItem menuSelectAll;

        /// <summary>
        /// Set false when a new message is shown and true only after FillData has finished building
        /// the views; reads and writes lock this object, so other threads can ask whether the views
        /// are complete.
        /// </summary>
        protected readonly UtilsLib.Generic.ObjectRef<bool> dataFilled = new UtilsLib.Generic.ObjectRef<bool>(false);

        /// <summary>
        /// Recipient offsets for the To line, keyed by each recipient's URLName and rebuilt by
        /// BuildRecipients on every FillData.
        /// </summary>
        protected readonly Dictionary<string, RecipientData> recToIndexes = new Dictionary<string, RecipientData>();
        protected readonly Dictionary<string, RecipientData> recCcIndexes = new Dictionary<string, RecipientData>();
        protected readonly Dictionary<string, RecipientData> recBccIndexes = new Dictionary<string, RecipientData>();
        
        /// <summary>
        /// The five header boxes in the order subject, from, to, cc, bcc, matching the Tag strings
        /// set in the constructor.
        /// </summary>
        protected readonly TextBoxBase[] textControls;

        /// <summary>
        /// True until the first non-null message is shown; at that point the selected control is
        /// cleared once.
        /// </summary>
        protected bool fisrtTime = true;

        /// <summary>
        /// Offsets inside the From text where the sender name and address begin; -1 means that part
        /// is absent.
        /// </summary>
        protected int senderNameStart = -1;
        protected int senderEmailStart = -1;

        /// <summary>
        /// Same offsets for the represented sender part that follows the connector word.
        /// </summary>
        protected int representSenderNameStart = -1;
        protected int representSenderEmailStart = -1;

        /// <summary>
        /// Localized word placed between the sender and the represented sender in the From line.
        /// </summary>
        protected readonly string strRepresentSenderConnector;

        /// <summary>
        /// InitializeComponent runs first because every step below uses the designer-created boxes,
        /// buttons and panels.
        /// </summary>
        public EmailBaseControl(IGuiManager guiManager)
        {
            InitializeComponent();
            
            this.guiManager = guiManager;

            this.strRepresentSenderConnector = this.guiManager.ResourceManager.GetHeader("EmailView.RepresentSenderConnectorString");
            //
            /// Email body controls
            //
            this.emailHTMLControl = new EmailHTMLControl(this.guiManager);
            // The three body controls are created here rather than by the designer; they all fill
            // panelForBodies and UpdateViews keeps at most one visible.
            this.emailAttachControl = new EmailAttachControl(this.guiManager);
            this.emailRTFControl = new EmailRTFControl();
            //
            // htmlControl
            //
            this.emailHTMLControl.Dock = DockStyle.Fill;
            this.emailHTMLControl.Name = "emailHTMLControl";
            this.emailHTMLControl.Leave += new EventHandler(control_Leave);
            //
            // emailAttachControl
            //
            this.emailAttachControl.Dock = DockStyle.Fill;
            this.emailAttachControl.Name = "emailAttachControl";
            this.emailAttachControl.Leave += new EventHandler(control_Leave);
            //
            // emailRTFControl
            //
            this.emailRTFControl.Dock = DockStyle.Fill;
            this.emailRTFControl.Name = "emailRTFControl";
            this.emailRTFControl.Leave += new EventHandler(control_Leave);
            // Selection changes of the RTF body and of the header boxes go to the virtual
            // control_SelectionChanged, which is empty here and meant for derived classes.
            this.emailRTFControl.RTFControl.SelectionChanged += new EventHandler(control_SelectionChanged);
            
            this.textBoxSubject.SelectionChanged += new EventHandler(control_SelectionChanged);
            this.textBoxFrom.SelectionChanged += new EventHandler(control_SelectionChanged);
            this.textBoxTo.SelectionChanged += new EventHandler(control_SelectionChanged);
            this.textBoxCC.SelectionChanged += new EventHandler(control_SelectionChanged);
            this.textBoxBCC.SelectionChanged += new EventHandler(control_SelectionChanged);

            this.textBoxSubject.Leave += new EventHandler(control_Leave);
            this.textBoxFrom.Leave += new EventHandler(control_Leave);
            this.textBoxTo.Leave += new EventHandler(control_Leave);
            this.textBoxCC.Leave += new EventHandler(control_Leave);
            this.textBoxBCC.Leave += new EventHandler(control_Leave);

            //
            panelForBodies.SuspendLayout();
            panelForBodies.Controls.Add(this.emailHTMLControl);
            panelForBodies.Controls.Add(this.emailAttachControl);
            panelForBodies.Controls.Add(this.emailRTFControl);
            // Layout is suspended while the three body controls are added so the panel is arranged
            // once.
            panelForBodies.ResumeLayout();

            labelTo.Text = this.guiManager.ResourceManager.GetHeader("EmailContent.labelTo");
            labelCC.Text = this.guiManager.ResourceManager.GetHeader("EmailContent.labelCC");
            labelBCC.Text = this.guiManager.ResourceManager.GetHeader("EmailContent.labelBCC");

            // The image list must be set before the ImageIndex values below, because those indexes
            // refer into it.
            toolStripPages.ImageList = this.guiManager.ImageKeeper.SmallIconsList;
            toolStripButtonRFC.Text = this.guiManager.ResourceManager.GetHeader("EmailContent.toolStripButtonRFC");
            toolStripButtonText.Text = this.guiManager.ResourceManager.GetHeader("EmailContent.toolStripButtonText");
            toolStripButtonRTF.Text = this.guiManager.ResourceManager.GetHeader("EmailContent.toolStripButtonRTF");
            toolStripButtonHTML.Text = this.guiManager.ResourceManager.GetHeader("EmailContent.toolStripButtonHTML");
            toolStripButtonRawHTML.Text = this.guiManager.ResourceManager.GetHeader("EmailContent.toolStripButtonRawHTML");
            toolStripButtonAttach.Text = this.guiManager.ResourceManager.GetHeader("EmailContent.toolStripButtonAttachments");

            toolStripButtonRFC.ImageIndex = guiManager.ImageKeeper.GetIconIndex("mailrfcheader");
            toolStripButtonText.ImageIndex = guiManager.ImageKeeper.GetIconIndex("mailtext");
            toolStripButtonRTF.ImageIndex = guiManager.ImageKeeper.GetIconIndex("mailrtf");
            toolStripButtonHTML.ImageIndex = guiManager.ImageKeeper.GetIconIndex("mailhtml");
            toolStripButtonRawHTML.ImageIndex = guiManager.ImageKeeper.GetIconIndex("mailrawhtml");
            toolStripButtonAttach.ImageIndex = guiManager.ImageKeeper.GetIconIndex("attach");

            /// ContextMenu
             
            menuItemCopy = new ToolStripMenuItem(this.guiManager.ResourceManager.GetHeader("Copy"), this.guiManager.ImageKeeper.GetImage("copy"), new EventHandler(Copy));
            // Select All is offered as Ctrl+A through its shortcut key; both menu items share the
            // "copy" image.
            menuSelectAll = new ToolStripMenuItem(this.guiManager.ResourceManager.GetHeader("menuSelectAll"), this.guiManager.ImageKeeper.GetImage("copy"), new EventHandler(SelectAll));
            menuSelectAll.ShortcutKeys = Keys.A | Keys.Control;

            contextMenu.Items.AddRange(new ToolStripItem[] { 
                menuItemCopy, 
                menuSelectAll
            });

            // The Opening handler shows only the items that fit the current control and cancels
            // the menu when none do.
            contextMenu.Opening += new System.ComponentModel.CancelEventHandler(contextMenu_Opening);

            textBoxSubject.ContextMenuStrip = contextMenu;
            textBoxFrom.ContextMenuStrip = contextMenu;
            textBoxTo.ContextMenuStrip = contextMenu;
            textBoxCC.ContextMenuStrip = contextMenu;
            textBoxBCC.ContextMenuStrip = contextMenu;

            emailAttachControl.SetContextMenu(contextMenu);
            emailRTFControl.SetContextMenu(contextMenu);

            // These Tag strings name each header box; GetActivePageName returns the matching Tag
            // strings of the page buttons.
            textBoxSubject.Tag = "subject";
            textBoxFrom.Tag = "from";
            textBoxTo.Tag = "to";
            textBoxCC.Tag = "cc";
            textBoxBCC.Tag = "bcc";
            textControls = new TextBoxBase[] { textBoxSubject, textBoxFrom, textBoxTo, textBoxCC, textBoxBCC };

            toolStripButtonRFC.Tag = "rfc";
            toolStripButtonText.Tag = "text";
            toolStripButtonRTF.Tag = "rtf";
            toolStripButtonHTML.Tag = "html";
            toolStripButtonRawHTML.Tag = "rawhtml";
            toolStripButtonAttach.Tag = "attach";
            
            // The chained assignment sets all six controls read-only in one statement; the next
            // line gives them a white background the same way.
            emailRTFControl.RTFControl.ReadOnly = textBoxBCC.ReadOnly = textBoxCC.ReadOnly = textBoxFrom.ReadOnly = textBoxSubject.ReadOnly = textBoxTo.ReadOnly = true;
            emailRTFControl.RTFControl.BackColor = textBoxBCC.BackColor = textBoxCC.BackColor = textBoxFrom.BackColor = textBoxSubject.BackColor = textBoxTo.BackColor = Color.White;
            
            /// create bodyItems
            foreach (ToolStripItem tsi in toolStripPages.Items)
            {
                bodyItems.Add(tsi);
            }
            // Each Remove/Insert pair moves a button to the front, so the last one moved, HTML,
            // ends up first.
            if (bodyItems.Remove(toolStripButtonText))
                bodyItems.Insert(0, toolStripButtonText);
            if (bodyItems.Remove(toolStripButtonRTF))
                bodyItems.Insert(0, toolStripButtonRTF);
            if (bodyItems.Remove(toolStripButtonHTML))
                bodyItems.Insert(0, toolStripButtonHTML);
        }

        /// <summary>
        /// Replaces the shown message; giving the message already shown returns at once, and null
        /// just unhooks the old message.
        /// </summary>
        public void ShowEmail(IEmailMessage emailMessage, bool cleanThumbnails)
        {
            // The same lock guards the comparison in Inv_emailMessage_Update, so an update from a
            // message that has just been replaced is dropped.
            lock (this)
            {
                
                if (this.emailMessage == emailMessage)
                    return;

                if (HideThumbnailsRequest != null)
                    if (cleanThumbnails)
                       HideThumbnailsRequest();

                // Only a button that is both Checked and enabled is remembered; the RFC button
                // starts in the Indeterminate state, so before the first FillData nothing is
                // remembered.
                lastCheckedItem = null;
                foreach (ToolStripButton btn in toolStripPages.Items)
                    if (btn.CheckState == CheckState.Checked && btn.Enabled)
                    {
                        lastCheckedItem = btn;
                        break;
                    }

                // Unhook must come before the new message is stored, since it detaches events from
                // the old message held in the field.
                this.Unhook();

                // Hook for derived classes, called while the old message is already detached and
                // before dataFilled is cleared.
                OnNewEmailShow();

                lock (this.dataFilled)
                    this.dataFilled.Value = false;

                this.emailMessage = emailMessage;
                if (this.emailMessage != null)
                {
                    this.Hook();

                    string strSubject = emailMessage.Subject;
                    // An empty or null subject is replaced with a localized placeholder.
                    if ((strSubject == null) || (strSubject == ""))
                        strSubject = guiManager.ResourceManager.GetHeader("EmailContent.NoSubject");
                    textBoxSubject.Text = strSubject;

                    textBoxFrom.Text = "";
                    // The From box is hidden when both name and address are empty strings.
                    if ((emailMessage.SenderName == "") && (emailMessage.SenderEmail == ""))
                        textBoxFrom.Visible = false;
                    else
                    {
                        textBoxFrom.Visible = true;
                        StringBuilder sb = new StringBuilder();
                        senderNameStart = -1;
                        senderEmailStart = -1;
                        representSenderNameStart = -1;
                        representSenderEmailStart = -1;
                        // With no sender name, the address is shown in the quotes as well; for
                        // name "Bob" and address "b@x" the text becomes "Bob" <b@x> with
                        // senderNameStart 1 and senderEmailStart 7.
                        string strSender = emailMessage.SenderName;
                        if (strSender == "")
                            strSender = emailMessage.SenderEmail;
                        sb.Append('\"');
                        this.senderNameStart = sb.Length;
                        sb.Append(strSender);
                        sb.Append("\" ");
                        if (emailMessage.SenderEmail != "")
                        {
                            sb.Append("<");
                            this.senderEmailStart = sb.Length;
                            sb.Append(emailMessage.SenderEmail);
                            sb.Append("> ");
                        }
                        // The represented sender part is added only when it has a name or an
                        // address; its offsets are measured in the same way, after the connector
                        // and the space and quote.
                        if ((emailMessage.RepresentSenderEmail != "") || (emailMessage.RepresentSenderName != ""))
                        {
                            sb.Append(strRepresentSenderConnector);
                            sb.Append(" \"");
                            strSender = emailMessage.RepresentSenderName;
                            if (strSender == "")
                                strSender = emailMessage.RepresentSenderEmail;
                            this.representSenderNameStart = sb.Length;
                            sb.Append(strSender);
                            sb.Append("\" ");
                            if (emailMessage.RepresentSenderEmail != "")
                            {
                                sb.Append("<");
                                this.representSenderEmailStart = sb.Length;
                                sb.Append(emailMessage.RepresentSenderEmail);
                                sb.Append(">");
                            }
                        }
                        textBoxFrom.Text = sb.ToString();
                    }
                    
                    // The recipient lines stay empty until FillData runs, which may be later for a
                    // message that is not yet read.
                    textBoxTo.Text = "";
                    textBoxCC.Text = "";
                    textBoxBCC.Text = "";

                    // Clears the field directly, not through the CurrentSelectedControl setter, so
                    // no deselection is done on the first message.
                    if (fisrtTime)
                    {
                        currentSelectedControl = null;
                        fisrtTime = false;
                    }

                    // A message that is already read is filled at once; otherwise the toolbar
                    // stays disabled until reading finishes and the Update event calls FillData.
                    if (this.emailMessage.IsReaded)
                        FillData();
                    else
                    {
                        toolStripPages.Enabled = false;
                        this.emailMessage.StartRead();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread, either from ShowEmail or through Invoke from the Update event;
        /// any exception goes to the GUI manager and leaves dataFilled false.
        /// </summary>
        private void FillData()
        {
            try
            {
                /// Fill recipients

                if (emailMessage.Recipients != null)
                {
                    // Each call also rebuilds the matching offset dictionary, so the dictionaries
                    // match the text placed in the boxes.
                    textBoxTo.Text = BuildRecipients(emailMessage.Recipients.To, recToIndexes);
                    textBoxCC.Text = BuildRecipients(emailMessage.Recipients.Cc, recCcIndexes);
                    textBoxBCC.Text = BuildRecipients(emailMessage.Recipients.Bcc, recBccIndexes);
                }
                else
                {
                    textBoxTo.Text = "";
                    textBoxCC.Text = "";
                    textBoxBCC.Text = "";
                }

                // A label is shown only together with a non-empty recipient box, so missing CC or
                // BCC lines take no visible space.
                labelTo.Visible = textBoxTo.Visible = (textBoxTo.Text != "");
                labelCC.Visible = textBoxCC.Visible = (textBoxCC.Text != "");
                labelBCC.Visible = textBoxBCC.Visible = (textBoxBCC.Text != "");

                toolStripPages.Enabled = true;

                // Every button is unchecked before enabling is recomputed, so exactly one button
                // is checked again below, or none when no page is enabled.
                foreach (ToolStripButton btn in toolStripPages.Items)
                    btn.CheckState = CheckState.Unchecked;
                /// ToolStripButtonRFC
                toolStripButtonRFC.Enabled = (emailMessage.Header != null);

                if (emailMessage.Bodies != null)
                {
                    // Text is available when either the plain or the Unicode body exists; raw and
                    // rendered HTML both depend on the HTML body.
                    toolStripButtonText.Enabled = (emailMessage.Bodies.Plain != null) || (emailMessage.Bodies.Unicode != null);
                    /// ToolStripButtonRTF
                    toolStripButtonRTF.Enabled = (emailMessage.Bodies.Rtf != null);
                    toolStripButtonHTML.Enabled = (emailMessage.Bodies.Html != null);
                    toolStripButtonRawHTML.Enabled = (emailMessage.Bodies.Html != null);
                }
                else
                {
                    toolStripButtonText.Enabled = false;
                    toolStripButtonRTF.Enabled = false;
                    toolStripButtonHTML.Enabled = false;
                    toolStripButtonRawHTML.Enabled = false;
                }
                
                /// ToolStripButtonAttachments
                toolStripButtonAttach.Enabled = emailMessage.HasAttachments;
                
                // Keeps the page the user was viewing when the new message supports it; otherwise
                // the first enabled button in bodyItems order wins, e.g. a message with only RTF
                // and plain text opens on RTF.
                if (lastCheckedItem != null && lastCheckedItem.Enabled)
                {
                    lastCheckedItem.CheckState = CheckState.Checked;
                }
                else
                {
                    foreach (ToolStripButton item in bodyItems)
                    {
                        if (item.Enabled)
                        {
                            item.CheckState = CheckState.Checked;
                            break;
                        }
                    }
                }

                // Loads the body of whichever page is now checked, or hides all bodies when none
                // is.
                UpdateViews();

                lock (this.dataFilled)
                    this.dataFilled.Value = true;

                // Derived classes see the message only after dataFilled is true.
                OnParseParameters();
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        /// <summary>
        /// Finds the first checked page button and shows its content; with none checked every body
        /// control is hidden.
        /// </summary>
        private void UpdateViews()
        {
            foreach (ToolStripButton item in toolStripPages.Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    UpdateViews(item);
                    return;
                }
            }
            UpdateViews(null);
        }

        /// <summary>
        /// Resets the RTF control's text first, then fills the body control for the given page and
        /// makes only that one visible; a page's source must exist, which FillData ensures by
        /// enabling only such pages.
        /// </summary>
        protected void UpdateViews(ToolStripItem item)
        {
            emailRTFControl.RTFControl.ResetText();
            if (item == toolStripButtonRFC)
            {
                string bodyText = "";
                // The header stream is decoded as UTF-16 when the message reports a Unicode
                // header, else with the ANSI code page of the current UI culture.
                using (IStream strm = this.emailMessage.Header.GetFileStream())
                {
                    if (this.emailMessage.HasUnicodeRFC)
                        using (StreamReader sr = new StreamReader(strm.CsStream, Encoding.Unicode))
                            bodyText = sr.ReadToEnd();
                    else
                        using (StreamReader sr = new StreamReader(strm.CsStream, Encoding.GetEncoding(CultureInfo.CurrentUICulture.TextInfo.ANSICodePage)))
                            bodyText = sr.ReadToEnd();
                }

                emailRTFControl.Visible = true;
                emailHTMLControl.Visible = false;
                emailAttachControl.Visible = false;
                emailRTFControl.SetText(bodyText);
                // OriginalText keeps the unmodified text next to what SetText displays.
                emailRTFControl.OriginalText = bodyText;
            }
            else if (item == toolStripButtonText)
            {
                string bodyText = "";
                Encoding encode = Encoding.GetEncoding(CultureInfo.CurrentUICulture.TextInfo.ANSICodePage);
                IBody streamPortion = this.emailMessage.Bodies.Plain;
                // The Unicode body takes priority over Plain. Plain is decoded with the ANSI code
                // page of the current UI culture, Unicode as UTF-16.
                if (this.emailMessage.Bodies.Unicode != null)
                {
                    streamPortion = this.emailMessage.Bodies.Unicode;
                    encode = Encoding.Unicode;
                }
                using (IStream strm = streamPortion.GetFileStream())
                using (StreamReader sr = new StreamReader(strm.CsStream, encode))
                    bodyText = sr.ReadToEnd();

                emailRTFControl.Visible = true;
                emailHTMLControl.Visible = false;
                emailAttachControl.Visible = false;
                emailRTFControl.SetText(bodyText);
                emailRTFControl.OriginalText = bodyText;
            }
            // RTF
            else if (item == toolStripButtonRTF)
            {
                string bodyText = "";
                using (IStream strm = this.emailMessage.Bodies.Rtf.GetFileStream())
                {
                    // The RTF body stream is handed to the RTF control as is, not decoded into a
                    // string.
                    emailRTFControl.SetRTFStream(strm.CsStream);
                }

                emailRTFControl.Visible = true;
                emailHTMLControl.Visible = false;
                emailAttachControl.Visible = false;

                emailRTFControl.OriginalText = bodyText;
            }
            // Raw HTML
            else if (item == toolStripButtonRawHTML)
            {
                // Raw HTML is read as UTF-16 and shown as plain text in the RTF control, unlike
                // the HTML page which renders the same stream.
                string bodyText = "";
                using (IStream strm = this.emailMessage.Bodies.Html.GetFileStream())
                using (StreamReader sr = new StreamReader(strm.CsStream, Encoding.Unicode))
                    bodyText = sr.ReadToEnd();
                emailRTFControl.Visible = true;
                emailHTMLControl.Visible = false;
                emailAttachControl.Visible = false;
                emailRTFControl.SetText(bodyText);
                emailRTFControl.OriginalText = bodyText;
            }
            //new HTML mode
            else if (item == toolStripButtonHTML)
            {
                string bodyText = "";
                using (IStream strm = this.emailMessage.Bodies.Html.GetFileStream())
                using (StreamReader sr = new StreamReader(strm.CsStream, Encoding.Unicode))
                    bodyText = sr.ReadToEnd();
                emailRTFControl.Visible = false;
                emailHTMLControl.Visible = true;
                emailAttachControl.Visible = false;
                // The same HTML stream is read as UTF-16 and rendered by the HTML control instead
                // of shown as text.
                emailHTMLControl.SetHTML(bodyText);
            }
            else if (item == toolStripButtonAttach)
            {
                emailRTFControl.Visible = false;
                emailHTMLControl.Visible = false;
                emailAttachControl.Visible = true;
                // Filling the attachment list is left to derived classes through OnFillAttaches.
                OnFillAttaches();
            }
            else
            {
                // Reached for null or an unknown item; all three body controls are hidden.
                emailRTFControl.Visible = false;
                emailHTMLControl.Visible = false;
                emailAttachControl.Visible = false;
            }
        }

        /// <summary>
        /// Returns the Tag string of the checked page ("rfc", "text", "rtf", "html", "rawhtml" or
        /// "attach"), or null when no page is checked.
        /// </summary>
        protected string GetActivePageName()
        {
            foreach (ToolStripButton item in toolStripPages.Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    return (string)item.Tag;
                }
            }
            return null;
        }

        protected virtual void OnFillAttaches() { }

        protected virtual void OnNewEmailShow() { }

        protected virtual void OnContextMenuOpenning() { }

        protected virtual void OnParseParameters() { }

        /// <summary>
        /// Attaches to the message's Update and Disposed events; each Hook in ShowEmail is paired
        /// with the Unhook on the next switch or on disposal.
        /// </summary>
        void Hook()
        {
            if (this.emailMessage != null)
            {
                this.emailMessage.Update += new ICallUpdatableFlagDelegate(emailMessage_Update);
                this.emailMessage.Disposed += new ICallDisposableDelegate(emailMessage_Disposed);
            }
        }

        /// <summary>
        /// Detaches both events and clears the field, so MessageNode returns null afterwards.
        /// </summary>
        void Unhook()
        {
            if (this.emailMessage != null)
            {
                this.emailMessage.Disposed -= new ICallDisposableDelegate(emailMessage_Disposed);
                this.emailMessage.Update -= new ICallUpdatableFlagDelegate(emailMessage_Update);
                this.emailMessage = null;
            }
        }
        
        /// <summary>
        /// May be raised off the UI thread, so the work is marshalled with Invoke; without a window
        /// handle the update is dropped.
        /// </summary>
        void emailMessage_Update(ICallUpdatable self, bool supress, bool waitForAll)
        {
            if (this.IsHandleCreated)
                this.Invoke(new ICallUpdatableDelegate(Inv_emailMessage_Update), self);
        }

        /// <summary>
        /// Unhooks first so no further events arrive from the disposed message, then asks the owner
        /// to hide this viewer on the UI thread.
        /// </summary>
        void emailMessage_Disposed(ICallDisposable self)
        {
            Unhook();
            if (this.IsHandleCreated)
                this.Invoke(new ICallDisposableDelegate(Inv_emailMessage_Disposed), self);
        }

        /// <summary>
        /// The sender is compared with the current message under the lock, because ShowEmail may
        /// have switched messages between the event and this call.
        /// </summary>
        void Inv_emailMessage_Update(ICallUpdatable self)
        {
            try
            {
                lock (this)
                {
                    if (self != this.emailMessage)
                        return;
                }

                this.FillData();
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        void Inv_emailMessage_Disposed(ICallDisposable self)
        {
            try
            {
                if (SelfHide != null)
                    SelfHide();
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        /// <summary>
        /// Joins recipients as "Name &lt;address&gt;" separated by ", " and records each one's
        /// offsets keyed by URLName; a duplicate or null URLName makes Dictionary.Add throw, and
        /// when col is null the dictionary is left as it was.
        /// </summary>
        public static string BuildRecipients(System.Collections.IEnumerable col, Dictionary<string, RecipientData> recIndexes)
        {
            StringBuilder sb = new StringBuilder();

            if (col != null)
                lock (col)
                {
                    recIndexes.Clear();
                    foreach (IRecipient rec in col)
                    {
                        // A recipient with neither name nor address adds no text but still gets an
                        // entry with both offsets at -1.
                        int nameIndex = -1;
                        int emailIndex = -1;
                        string recStr = "";
                        if ((rec.EmailName != null) && (rec.EmailName != ""))
                        {
                            nameIndex = sb.Length;
                            recStr = rec.EmailName;
                        }
                        if ((rec.EmailAddress != null) && (rec.EmailAddress != ""))
                        {
                            if (recStr != "")
                                recStr += " ";
                            // The +1 skips the '<'; for "Ann" and "a@x" as the first recipient,
                            // recStr is "Ann " so emailIndex is 0 + 4 + 1 = 5, the position of 'a'
                            // in "Ann <a@x>".
                            emailIndex = sb.Length + recStr.Length + 1;
                            recStr += String.Format("<{0}>", rec.EmailAddress);
                        }
                        if (recStr != "")
                        {
                            sb.Append(recStr);
                            // Each entry adds 2 characters of separator, so the next recipient's
                            // offsets start after them; the entry above moves the next start to
                            // 11.
                            sb.Append(", ");
                        }
                        recIndexes.Add(rec.URLName, new RecipientData(rec, nameIndex, emailIndex));
                    }
                }
            string st = sb.ToString();
            // Drops the trailing ", " left after the last recipient; an empty result stays empty.
            if (st.Length > 2)
            {
                st = st.Substring(0, st.Length - 2);
            }
            return st;
        }

        /// <summary>
        /// Moving the selection clears the highlight in the control being left and keeps the
        /// highlight visible in the newly entered text box.
        /// </summary>
        Control CurrentSelectedControl
        {
            get
            {
                return currentSelectedControl;
            }
            set
            {
                if (currentSelectedControl == value)
                    return;

                if (currentSelectedControl != null)
                    if (currentSelectedControl is TextBoxBase)
                    {
                        ((TextBoxBase)currentSelectedControl).DeselectAll();
                        ((TextBoxBase)currentSelectedControl).HideSelection = true;
                    }
                    else if (currentSelectedControl == emailAttachControl)
                    {
                       // The attachment control is told separately, since it is not a text box.
                       emailAttachControl.DoLostSelection();
                    }

                currentSelectedControl = value;
                
                if ((currentSelectedControl != null) && (currentSelectedControl is TextBoxBase))
                {
                    ((TextBoxBase)currentSelectedControl).HideSelection = false;
                }
            }
        }

        /// <summary>
        /// The message currently shown, or null after disposal or before any message.
        /// </summary>
        public IEmailMessage MessageNode
        {
            get
            {
                return emailMessage;
            }
        }

        /// <summary>
        /// Clicking the already checked page does nothing; otherwise the clicked page is loaded and
        /// checked and all others are unchecked.
        /// </summary>
        void toolStripPages_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The cast assumes every toolbar item is a ToolStripButton, which holds for the
                // six buttons added in InitializeComponent.
                if (!((ToolStripButton)e.ClickedItem).Checked)
                    foreach (ToolStripButton item in toolStripPages.Items)
                        if (item == e.ClickedItem)
                        {
                            UpdateViews(e.ClickedItem);
                            item.CheckState = CheckState.Checked;
                        }
                        else
                            item.CheckState = CheckState.Unchecked;
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        /// <summary>
        /// Records the control the user entered so Copy, SelectAll and the menu know their target.
        /// </summary>
        protected virtual void control_Enter(object sender, EventArgs e)
        {
            try
            {
                CurrentSelectedControl = (Control)sender;
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        /// <summary>
        /// Empty here; the body controls and header boxes are wired to it so derived classes can
        /// react when focus leaves.
        /// </summary>
        protected virtual void control_Leave(object sender, EventArgs e)
        {
        }

        protected virtual void control_SelectionChanged(object sender, EventArgs e)
        {
        }

        void EmailContentControl_Resize(object sender, EventArgs e)
        {
            try
            {
                // Keeps the same margin on every side as panelAll's offset; with the offset of 4
                // and a client size of 646 by 442, panelAll becomes 638 by 434.
                panelAll.Size = new Size(ClientSize.Width - (2 * panelAll.Location.X), ClientSize.Height - (2 * panelAll.Location.Y));
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }
        
        /// <summary>
        /// Copies only a non-empty selection, from a header box or from the RTF body; any other
        /// target copies nothing.
        /// </summary>
        protected void Copy(object sender, EventArgs e)
        {
            try
            {
                if ((CurrentSelectedControl is TextBoxBase) && (((TextBoxBase)currentSelectedControl).SelectedText.Length > 0))
                {
                    Clipboard.SetDataObject(((TextBoxBase)currentSelectedControl).SelectedText);
                }
                else if ((currentSelectedControl == emailRTFControl) && (emailRTFControl.RTFControl.SelectedText.Length > 0))
                {
                    Clipboard.SetDataObject(emailRTFControl.RTFControl.SelectedText);
                }
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        protected void SelectAll(object sender, EventArgs e)
        {
            try
            {
                // Select All works on the same two kinds of target as Copy.
                if (CurrentSelectedControl is TextBoxBase)
                {
                    ((TextBoxBase)currentSelectedControl).SelectAll();
                }
                else if (currentSelectedControl == emailRTFControl)
                {
                    emailRTFControl.RTFControl.SelectAll();
                }
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        /// <summary>
        /// Uses each item's Tag as a visibility flag: all are reset to false, set true where they
        /// apply, then shown or hidden, and the menu is cancelled when nothing is visible.
        /// </summary>
        void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                if (currentSelectedControl == null)
                {
                    e.Cancel = true;
                    return;
                }

                foreach (ToolStripItem item in contextMenu.Items)
                    item.Tag = false;

                if (currentSelectedControl is TextBoxBase)
                {
                    this.menuSelectAll.Tag = true;
                    TextBoxBase txt = (TextBoxBase)currentSelectedControl;
                    bool selected = (txt.SelectionLength > 0);
                    this.menuItemCopy.Tag = true;
                    this.menuItemCopy.Enabled = selected;
                }
                else if (currentSelectedControl == emailRTFControl)
                {
                    this.menuSelectAll.Tag = true;
                    RichTextBox txt = emailRTFControl.RTFControl;
                    bool selected = (txt.SelectionLength > 0);
                    this.menuItemCopy.Tag = true;
                    this.menuItemCopy.Enabled = selected;
                }
                
                // Derived classes may set Tag to true on items here; any ToolStripMenuItem they
                // add must carry a bool Tag, since the loop below casts it.
                OnContextMenuOpenning();

                bool assignedFlag = false;
                foreach (ToolStripItem ti in contextMenu.Items)
                {
                    ToolStripMenuItem tsmi = ti as ToolStripMenuItem;
                    if (tsmi != null)
                    {
                        bool newVal = (bool)tsmi.Tag;
                        tsmi.Visible = newVal;
                        if (newVal) assignedFlag = true;
                    }
                }

                // The menu opens only when at least one item ended up visible.
                e.Cancel = !assignedFlag;
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelAll;
        private System.Windows.Forms.ToolStripButton toolStripButtonRFC;
        private System.Windows.Forms.ToolStripButton toolStripButtonText;
        private System.Windows.Forms.ToolStripButton toolStripButtonRTF;
        private System.Windows.Forms.ToolStripButton toolStripButtonHTML;
        private System.Windows.Forms.ToolStripButton toolStripButtonAttach;
        private System.Windows.Forms.ToolStripButton toolStripButtonRawHTML;
        private System.Windows.Forms.Panel panelEmail;
        private System.Windows.Forms.Panel panelBody;
        private System.Windows.Forms.Panel panelForBodies;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.Label labelBCC;
        private System.Windows.Forms.Label labelCC;
        protected System.Windows.Forms.Panel panelForLine;
        private System.Windows.Forms.Panel panelShape;
        protected System.Windows.Forms.ToolStrip toolStripPages;
        protected System.Windows.Forms.RichTextBox textBoxSubject;
        protected System.Windows.Forms.RichTextBox textBoxFrom;
        protected System.Windows.Forms.RichTextBox textBoxTo;
        protected System.Windows.Forms.RichTextBox textBoxCC;
        protected System.Windows.Forms.RichTextBox textBoxBCC;

        /// <summary>
        /// Disposes the component container; base.Dispose disposes the child controls, including
        /// the three body controls added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: panelAll holds the bottom-docked page toolbar and panelEmail, whose
        /// top table has 5-pixel edge columns with subject and From spanning two columns, the To,
        /// CC and BCC labels and boxes in rows 3 to 5 and a separator line in row 6, above the body
        /// panel; the RFC button starts Checked with an Indeterminate state.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailBaseControl));
            this.panelAll = new System.Windows.Forms.Panel();
            this.panelEmail = new System.Windows.Forms.Panel();
            this.panelBody = new System.Windows.Forms.Panel();
            this.panelForBodies = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxSubject = new System.Windows.Forms.RichTextBox();
            this.textBoxFrom = new System.Windows.Forms.RichTextBox();
            this.labelTo = new System.Windows.Forms.Label();
            this.textBoxTo = new System.Windows.Forms.RichTextBox();
            this.labelBCC = new System.Windows.Forms.Label();
            this.labelCC = new System.Windows.Forms.Label();
            this.textBoxCC = new System.Windows.Forms.RichTextBox();
            this.textBoxBCC = new System.Windows.Forms.RichTextBox();
            this.panelForLine = new System.Windows.Forms.Panel();
            this.panelShape = new System.Windows.Forms.Panel();
            this.toolStripPages = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRFC = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonText = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRTF = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHTML = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRawHTML = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAttach = new System.Windows.Forms.ToolStripButton();
            this.panelAll.SuspendLayout();
            this.panelEmail.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.panelForLine.SuspendLayout();
            this.toolStripPages.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAll
            // 
            this.panelAll.BackColor = System.Drawing.SystemColors.Window;
            this.panelAll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAll.Controls.Add(this.panelEmail);
            this.panelAll.Controls.Add(this.toolStripPages);
            this.panelAll.Location = new System.Drawing.Point(4, 4);
            this.panelAll.Name = "panelAll";
            this.panelAll.Size = new System.Drawing.Size(639, 436);
            this.panelAll.TabIndex = 0;
            // 
            // panelEmail
            // 
            this.panelEmail.Controls.Add(this.panelBody);
            this.panelEmail.Controls.Add(this.panelTop);
            this.panelEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEmail.Location = new System.Drawing.Point(0, 0);
            this.panelEmail.Name = "panelEmail";
            this.panelEmail.Size = new System.Drawing.Size(637, 409);
            this.panelEmail.TabIndex = 11;
            // 
            // panelBody
            // 
            this.panelBody.BackColor = System.Drawing.SystemColors.Window;
            this.panelBody.Controls.Add(this.panelForBodies);
            this.panelBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBody.Location = new System.Drawing.Point(0, 148);
            this.panelBody.Name = "panelBody";
            this.panelBody.Size = new System.Drawing.Size(637, 261);
            this.panelBody.TabIndex = 16;
            // 
            // panelForBodies
            // 
            this.panelForBodies.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelForBodies.Location = new System.Drawing.Point(11, 6);
            this.panelForBodies.Name = "panelForBodies";
            this.panelForBodies.Size = new System.Drawing.Size(616, 249);
            this.panelForBodies.TabIndex = 0;
            // 
            // panelTop
            // 
            this.panelTop.AutoSize = true;
            this.panelTop.Controls.Add(this.tableLayoutPanel);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(637, 148);
            this.panelTop.TabIndex = 15;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.Controls.Add(this.textBoxSubject, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.textBoxFrom, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.labelTo, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.textBoxTo, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.labelBCC, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.labelCC, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.textBoxCC, 2, 4);
            this.tableLayoutPanel.Controls.Add(this.textBoxBCC, 2, 5);
            this.tableLayoutPanel.Controls.Add(this.panelForLine, 1, 6);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(637, 148);
            this.tableLayoutPanel.TabIndex = 2;
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel.SetColumnSpan(this.textBoxSubject, 2);
            this.textBoxSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSubject.Font = new System.Drawing.Font("Arial Unicode MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxSubject.HideSelection = false;
            this.textBoxSubject.Location = new System.Drawing.Point(5, 8);
            this.textBoxSubject.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.textBoxSubject.Multiline = true;
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.textBoxSubject.Size = new System.Drawing.Size(624, 24);
            this.textBoxSubject.TabIndex = 20;
            this.textBoxSubject.Text = "textBoxSubject";
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel.SetColumnSpan(this.textBoxFrom, 2);
            this.textBoxFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxFrom.Font = new System.Drawing.Font("Arial Unicode MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxFrom.HideSelection = false;
            this.textBoxFrom.Location = new System.Drawing.Point(11, 38);
            this.textBoxFrom.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new System.Drawing.Size(618, 22);
            this.textBoxFrom.TabIndex = 20;
            this.textBoxFrom.Text = "textBoxFrom";
            // 
            // labelTo
            // 
            this.labelTo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTo.AutoSize = true;
            this.labelTo.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTo.Location = new System.Drawing.Point(8, 63);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(60, 21);
            this.labelTo.TabIndex = 13;
            this.labelTo.Text = "labelTo";
            this.labelTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxTo
            // 
            this.textBoxTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxTo.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxTo.Location = new System.Drawing.Point(74, 66);
            this.textBoxTo.Multiline = true;
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.textBoxTo.Size = new System.Drawing.Size(555, 15);
            this.textBoxTo.TabIndex = 20;
            this.textBoxTo.Text = "textBoxTo";
            // 
            // labelBCC
            // 
            this.labelBCC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBCC.AutoSize = true;
            this.labelBCC.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelBCC.Location = new System.Drawing.Point(8, 105);
            this.labelBCC.Name = "labelBCC";
            this.labelBCC.Size = new System.Drawing.Size(60, 21);
            this.labelBCC.TabIndex = 19;
            this.labelBCC.Text = "labelBCC";
            this.labelBCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCC
            // 
            this.labelCC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCC.AutoSize = true;
            this.labelCC.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCC.Location = new System.Drawing.Point(8, 84);
            this.labelCC.Name = "labelCC";
            this.labelCC.Size = new System.Drawing.Size(60, 21);
            this.labelCC.TabIndex = 17;
            this.labelCC.Text = "labelCC";
            this.labelCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxCC
            // 
            this.textBoxCC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxCC.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxCC.Location = new System.Drawing.Point(74, 87);
            this.textBoxCC.Multiline = true;
            this.textBoxCC.Name = "textBoxCC";
            this.textBoxCC.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.textBoxCC.Size = new System.Drawing.Size(555, 15);
            this.textBoxCC.TabIndex = 20;
            this.textBoxCC.Text = "textBoxCC";
            // 
            // textBoxBCC
            // 
            this.textBoxBCC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxBCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxBCC.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxBCC.Location = new System.Drawing.Point(74, 108);
            this.textBoxBCC.Multiline = true;
            this.textBoxBCC.Name = "textBoxBCC";
            this.textBoxBCC.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.textBoxBCC.Size = new System.Drawing.Size(555, 15);
            this.textBoxBCC.TabIndex = 20;
            this.textBoxBCC.Text = "textBoxBCC";
            // 
            // panelForLine
            // 
            this.tableLayoutPanel.SetColumnSpan(this.panelForLine, 2);
            this.panelForLine.Controls.Add(this.panelShape);
            this.panelForLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelForLine.Location = new System.Drawing.Point(5, 126);
            this.panelForLine.Margin = new System.Windows.Forms.Padding(0);
            this.panelForLine.Name = "panelForLine";
            this.panelForLine.Size = new System.Drawing.Size(627, 22);
            this.panelForLine.TabIndex = 21;
            // 
            // panelShape
            // 
            this.panelShape.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelShape.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panelShape.Location = new System.Drawing.Point(6, 11);
            this.panelShape.Name = "panelShape";
            this.panelShape.Size = new System.Drawing.Size(616, 2);
            this.panelShape.TabIndex = 16;
            // 
            // toolStripPages
            // 
            this.toolStripPages.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripPages.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripPages.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRFC,
            this.toolStripButtonText,
            this.toolStripButtonRTF,
            this.toolStripButtonHTML,
            this.toolStripButtonRawHTML,
            this.toolStripButtonAttach});
            this.toolStripPages.Location = new System.Drawing.Point(0, 409);
            this.toolStripPages.Name = "toolStripPages";
            this.toolStripPages.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripPages.Size = new System.Drawing.Size(637, 25);
            this.toolStripPages.TabIndex = 8;
            this.toolStripPages.Text = "toolStripPages";
            this.toolStripPages.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripPages_ItemClicked);
            // 
            // toolStripButtonRFC
            // 
            this.toolStripButtonRFC.Checked = true;
            this.toolStripButtonRFC.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.toolStripButtonRFC.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripButtonRFC.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRFC.Image")));
            this.toolStripButtonRFC.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRFC.Name = "toolStripButtonRFC";
            this.toolStripButtonRFC.Size = new System.Drawing.Size(85, 22);
            this.toolStripButtonRFC.Text = "RFC Header";
            // 
            // toolStripButtonText
            // 
            this.toolStripButtonText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripButtonText.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonText.Image")));
            this.toolStripButtonText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonText.Name = "toolStripButtonText";
            this.toolStripButtonText.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonText.Text = "Text";
            // 
            // toolStripButtonRTF
            // 
            this.toolStripButtonRTF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripButtonRTF.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRTF.Image")));
            this.toolStripButtonRTF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRTF.Name = "toolStripButtonRTF";
            this.toolStripButtonRTF.Size = new System.Drawing.Size(46, 22);
            this.toolStripButtonRTF.Text = "RTF";
            // 
            // toolStripButtonHTML
            // 
            this.toolStripButtonHTML.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripButtonHTML.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonHTML.Image")));
            this.toolStripButtonHTML.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHTML.Name = "toolStripButtonHTML";
            this.toolStripButtonHTML.Size = new System.Drawing.Size(53, 22);
            this.toolStripButtonHTML.Text = "HTML";
            // 
            // toolStripButtonRawHTML
            // 
            this.toolStripButtonRawHTML.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripButtonRawHTML.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRawHTML.Image")));
            this.toolStripButtonRawHTML.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRawHTML.Name = "toolStripButtonRawHTML";
            this.toolStripButtonRawHTML.Size = new System.Drawing.Size(77, 22);
            this.toolStripButtonRawHTML.Text = "Raw HTML";
            // 
            // toolStripButtonAttach
            // 
            this.toolStripButtonAttach.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripButtonAttach.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAttach.Image")));
            this.toolStripButtonAttach.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Size = new System.Drawing.Size(88, 22);
            this.toolStripButtonAttach.Text = "Attachments";
            // 
            // EmailBaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.panelAll);
            this.Name = "EmailBaseControl";
            this.Size = new System.Drawing.Size(646, 442);
            this.Resize += new System.EventHandler(this.EmailContentControl_Resize);
            this.panelAll.ResumeLayout(false);
            this.panelAll.PerformLayout();
            this.panelEmail.ResumeLayout(false);
            this.panelEmail.PerformLayout();
            this.panelBody.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelForLine.ResumeLayout(false);
            this.toolStripPages.ResumeLayout(false);
            this.toolStripPages.PerformLayout();
            this.ResumeLayout(false);

        }

    }

}
