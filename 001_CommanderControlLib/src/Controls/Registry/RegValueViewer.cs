using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage.Registry;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls.Registry
{
    /// <summary>
    /// Shows the selected registry value: its name and type, then its data, as text or, for the
    /// binary types, as a hex dump (offset, bytes, characters).
    /// </summary>
    public class RegValueViewer : DevExpress.XtraEditors.XtraUserControl, IDockViewer, IDockPanel, IViewerControl
    {
        private const int BytesInLine = 16;
        private readonly Label labelName = new Label();
        private readonly TextBox textBox = new TextBox();
        private readonly Image image = Common.ImageKeeper.GetImage("Viewers.registryValue.png");
        private readonly Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.registryValueDisabled.png");

        public RegValueViewer()
        {
            Text = Common.ResourceManager.GetHeader("RegValueViewer.Title");
            Dock = DockStyle.Fill;
            labelName.Dock = DockStyle.Top;
            textBox.Dock = DockStyle.Fill;
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.BackColor = SystemColors.Window;
            textBox.Font = new Font(FontFamily.GenericMonospace, 9f);
            Controls.Add(textBox);
            Controls.Add(labelName);
            textBox.Enter += delegate { Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.RegistryRichBox, true, null); };
            textBox.Leave += delegate { Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.RegistryRichBox, false, null); };
            Common.SetCommonFormOptions(this);
        }

        public void View(INode node)
        {
            ClearView();
            RegistryValueNode value = node as RegistryValueNode;
            if (value == null)
                return;
            labelName.Text = string.Format("{0} ({1})", value.Name, value.Type);
            textBox.Text = value.IsBinary ? HexDump(value) : value.TextInfo;
        }

        private static string HexDump(RegistryValueNode value)
        {
            byte[] data;
            using (RandomStreamWrapper stream = (RandomStreamWrapper)value.Storage.OpenStream(NativeStreamNames.BinaryFile))
                data = stream.ReadBufferToEnd();
            StringBuilder builder = new StringBuilder();
            for (int line = 0; line < data.Length; line += BytesInLine)
            {
                builder.Append(line.ToString("X8")).Append("  ");
                for (int i = line; i < line + BytesInLine; i++)
                    builder.Append(i < data.Length ? data[i].ToString("X2") + " " : "   ");
                builder.Append(' ');
                for (int i = line; i < line + BytesInLine && i < data.Length; i++)
                    builder.Append(data[i] >= 0x20 && data[i] < 0x7F ? (char)data[i] : '.');
                builder.AppendLine();
            }
            return builder.ToString();
        }

        public void ClearView()
        {
            labelName.Text = string.Empty;
            textBox.Clear();
        }

        #region IDockViewer Members

        public string PanelId { get { return "5f7a9c1e-3b5d-4a6c-8e0f-2b4d6f8a0c3e"; } }
        public string Caption { get { return this.Text; } }
        public Image Image { get { return image; } }
        public Image NotAvailableImage { get { return notAvailableImage; } }

        #endregion
    }
}
