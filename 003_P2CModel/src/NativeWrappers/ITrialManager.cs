/*
 * Declares listing plugins marked forbidden and checking one plugin by id.
 */
using System.Collections.Generic;

namespace P2CModel.NativeWrappers
{
    public interface ITrialManager
    {
        List<PluginInfo> GetForbiddenPlugins { get; }
        bool IsForbiddenPlugin(string pluginId);
    }
}
