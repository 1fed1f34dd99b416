using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraEditors;
using P2CModel.Nodes.Storage.Chat;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked view of a chat conversation: one line per message (time, nick, text), each nick in
    /// the colours the user picks for it on the tool strip.
    /// </summary>
    public class ChatRTFControl : XtraUserControl, IDockViewer, IDockPanel
    {
        private readonly RichTextBox textBox = new RichTextBox();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ToolStripComboBox comboNicks = new ToolStripComboBox();
        private readonly Dictionary<string, Color> foreColors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Color> backColors = new Dictionary<string, Color>();
        private readonly List<IChatMessageNode> messages = new List<IChatMessageNode>();
        private readonly Image image = Common.ImageKeeper.GetImage("Viewers.rtfViewer.png");
        private readonly Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.rtfViewerDiabled.png");

        public ChatRTFControl()
        {
            Text = Common.ResourceManager.GetHeader("ChatRTFControl.Title");
            Dock = DockStyle.Fill;
            textBox.Dock = DockStyle.Fill;
            textBox.ReadOnly = true;
            textBox.DetectUrls = false;
            textBox.BackColor = SystemColors.Window;
            comboNicks.DropDownStyle = ComboBoxStyle.DropDownList;
            comboNicks.ToolTipText = Common.ResourceManager.GetHeader("ChatRTFControl.toolStripComboBoxNicks");
            toolStrip.Items.Add(new ToolStripLabel(Common.ResourceManager.GetHeader("ChatRTFControl.toolStripLabelChooseColor")));
            toolStrip.Items.Add(comboNicks);
            toolStrip.Items.Add(new ToolStripButton(Common.ResourceManager.GetHeader("ChatRTFControl.toolStripButtonForeColor"), null, delegate { ChooseColor(foreColors); }));
            toolStrip.Items.Add(new ToolStripButton(Common.ResourceManager.GetHeader("ChatRTFControl.toolStripButtonBackgroundColor"), null, delegate { ChooseColor(backColors); }));
            Controls.Add(textBox);
            Controls.Add(toolStrip);
            textBox.Enter += delegate { Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.ChatRichBox, true, null); };
            textBox.Leave += delegate { Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.ChatRichBox, false, null); };
            Common.SetCommonFormOptions(this);
        }

        private void ChooseColor(Dictionary<string, Color> colors)
        {
            string nick = comboNicks.SelectedItem as string;
            if (nick == null)
                return;
            using (ColorDialog dialog = new ColorDialog())
            {
                if (colors.ContainsKey(nick))
                    dialog.Color = colors[nick];
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                colors[nick] = dialog.Color;
            }
            Render();
        }

        /// <summary>
        /// Shows the chat messages among nodes (of the conversation parentNode).
        /// </summary>
        public void ShowRTF(INodeCollection nodes, INode parentNode)
        {
            messages.Clear();
            comboNicks.Items.Clear();
            foreach (INode node in nodes)
            {
                IChatMessageNode message = node as IChatMessageNode;
                if (message == null)
                    continue;
                messages.Add(message);
                if (!message.IsSystem && !comboNicks.Items.Contains(message.NickName ?? string.Empty))
                    comboNicks.Items.Add(message.NickName ?? string.Empty);
            }
            if (comboNicks.Items.Count > 0)
                comboNicks.SelectedIndex = 0;
            Render();
        }

        private void Render()
        {
            textBox.Clear();
            foreach (IChatMessageNode message in messages)
            {
                string nick = message.NickName ?? string.Empty;
                Append(string.Format("[{0}] ", message.TimeStamp), SystemColors.GrayText, textBox.BackColor, FontStyle.Regular);
                if (message.IsSystem)
                {
                    Append(message.MessageText + Environment.NewLine, SystemColors.GrayText, textBox.BackColor, FontStyle.Italic);
                    continue;
                }
                Color fore = foreColors.ContainsKey(nick) ? foreColors[nick] : textBox.ForeColor;
                Color back = backColors.ContainsKey(nick) ? backColors[nick] : textBox.BackColor;
                Append(nick + ": ", fore, back, FontStyle.Bold);
                Append(message.MessageText + Environment.NewLine, fore, back, FontStyle.Regular);
            }
        }

        private void Append(string text, Color fore, Color back, FontStyle style)
        {
            textBox.SelectionStart = textBox.TextLength;
            textBox.SelectionLength = 0;
            textBox.SelectionColor = fore;
            textBox.SelectionBackColor = back;
            textBox.SelectionFont = new Font(textBox.Font, style);
            textBox.AppendText(text);
        }

        #region IDockViewer Members

        public string PanelId
        {
            get { return "d1f3b5e7-9a2c-4d6e-8f1a-3c5e7a9b2d4f"; }
        }

        public string Caption
        {
            get { return Text; }
        }

        public Image Image
        {
            get { return image; }
        }

        public Image NotAvailableImage
        {
            get { return notAvailableImage; }
        }

        #endregion
    }
}
