namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// The open-file dialog filter of a plugin ("Description|*.ext;*.ext2").
    /// </summary>
    public class PluginFileFilter
    {
        private readonly string pluginId;
        private readonly string filter;

        public PluginFileFilter(string pluginId, string filter)
        {
            this.pluginId = pluginId;
            this.filter = filter;
        }

        public string PluginId { get { return pluginId; } }
        public string Filter { get { return filter; } }

        public override string ToString()
        {
            return filter;
        }
    }
}
