using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using RennoVia.Controls;
using SessionsWrapper;
using Tarpan.Common;
using CommanderControlLib.Controls;

namespace CommanderControlLib.Forms.StreamEditorForm
{
    /// <summary>
    /// Opens the stream of a stream property sheet in a hex view: a random stream whole, any other
    /// its first kilobyte.
    /// </summary>
    public class StreamEditor : UITypeEditor
    {
        private const int FirstBytes = 1024;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StreamsViewControl.StreamProperties properties = context != null ? context.Instance as StreamsViewControl.StreamProperties : null;
            if (properties == null || properties.Stream == null)
                return value;
            Stream stream = properties.Stream;
            Stream data;
            if (stream.CanSeek)
                data = stream;
            else
            {
                byte[] buffer = new byte[FirstBytes];
                int length = 0, read;
                while (length < FirstBytes && (read = stream.Read(buffer, length, FirstBytes - length)) > 0)
                    length += read;
                data = new MemoryStream(buffer, 0, length);
            }
            using (Form form = new Form())
            {
                StreamHexView view = new StreamHexView();
                view.Dock = DockStyle.Fill;
                view.Reader = new ConstEncoding(data);
                form.Controls.Add(view);
                form.Text = Common.ResourceManager.GetHeader("Stream.Properties.Value");
                form.Size = new Size(760, 500);
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowInTaskbar = false;
                form.ShowDialog();
                // The property sheet keeps its stream: the view lets go of it before it is disposed.
                view.Reader = new EmptyReader();
            }
            return value;
        }
    }
}
