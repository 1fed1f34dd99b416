/*
 * Declares a connection handle exposing its liveness, session, export, user and agent-info
 * helpers, and a Disconnected event.
 */
using P2CModel.PluginContexts;
using P2CModel.Sessions;

namespace P2CModel.NativeWrappers
{
    public interface IConnection
    {
        bool IsAlive { get; }
        SessionManager SessionManager { get; }
        ExportProcessor ExportProcessor { get; }
        UserContext UserContext { get; }
        AgentInfoProcessor AgentInfoProcessor { get; }
        event ConnectionDelegate Disconnected;
    }
}
