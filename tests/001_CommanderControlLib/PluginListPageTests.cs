using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CommanderControlLib.Controls.SettingsPages;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class PluginListPageTests
    {
        public PluginListPageTests() { StartedModel.Get(); }

        // The engine's plugins report no committed size, so their size cell is empty.
        [Fact]
        public void TheListSortedBySizeRefreshesWithPluginsOfNoSize()
        {
            using (var form = new Form { ClientSize = new Size(609, 340) })
            {
                var page = new PluginListPage { Dock = DockStyle.Fill };
                form.Controls.Add(page);
                form.Show();
                var list = (ListView)page.Controls.Find("listViewPlugins", true)[0];
                typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { new ColumnClickEventArgs(1) });

                ((Button)page.Controls.Find("buttonRefresh", true)[0]).PerformClick();

                Assert.Equal("", list.Items[0].SubItems[1].Text);
            }
        }
    }
}
