/*
 * Plugin context exposing a URL, the user context, a native Self pointer and a passive-mode flag.
 * Also declares a database parameter contract that binds to a provider, removes itself or replaces
 * another.
 */
using System;

namespace P2CModel.PluginContexts
{
    public interface IContext
    {
        string URL { get; }
        UserContext UserContext { get; }
        IntPtr Self { get; }
        bool PassiveMode { get; }
    }

    public interface IDatabaseParameter
    {
        void SetProvider(dorlafen.Interfaces.CaseDB.IDataProvider provider);
        void RemoveFromDatabase();
        void Replace(IDatabaseParameter other);
    }
}
