namespace P2CModel.PluginContexts
{
    public partial class NEMXContext
    {
        /// <summary>
        /// The options of one mail database source; each kind describes itself through ToString.
        /// </summary>
        public interface INEMXParams
        {
        }
    }
}
