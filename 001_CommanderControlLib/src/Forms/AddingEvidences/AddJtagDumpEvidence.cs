/*
 * Adds a JTAG dump as evidence by finding the "jtag_plugin" entry among the local connection's
 * plugins, describing it as a file-path source type, letting the user pick sources, then starting
 * a mount thread with a wait form. One flag object is shared by the selector and the mount thread.
 */
using System;
using System.Collections.Generic;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using UtilsLib.Generic;

namespace CommanderControlLib.Forms.AddingEvidences
{
    public static class AddJtagDumpEvidence
    {
        public static bool AddJtagDump(System.Windows.Forms.Form parentForm)
        {
            List<PluginInfo> pluginInfoList = Model.MainModel.ConnectionManager.LocalConnection.AgentInfoProcessor.GetPluginsInfo();
            PluginInfo jtagPluginInfo = null;
            foreach (var pluginInfo in pluginInfoList)
            {
                // Exact, case-sensitive match; the first matching plugin wins.
                if (pluginInfo.Name == "jtag_plugin")
                {
                    jtagPluginInfo = pluginInfo;
                    break;
                }
            }
            // A missing plugin throws instead of returning false, so callers cannot mistake it for
            // a cancel.
            if (jtagPluginInfo == null)
                throw new Exception("jtag_plugin was not found");

            TypeListItem typeListItem = new TypeListItem(jtagPluginInfo.Name, "EvidenceType." + jtagPluginInfo.Name, jtagPluginInfo.Description, "jtag_database", SourceType.stFilePath, jtagPluginInfo.Enabled);
            // Both constructors receive this same instance, so they share one flag value.
            ObjectRef<bool> needToExposeFS = new ObjectRef<bool>(false);
            SourcesSelector sourcesSelector = new SourcesSelector(typeListItem, Model.MainModel.ConnectionManager.LocalConnection, parentForm, needToExposeFS);
            List<string> sources = sourcesSelector.GetSources();
            // An empty selection is treated as a cancel: nothing is mounted and false is returned.
            if (sources.Count == 0)
                return false;

            MountPointThread mpt = new MountPointThread(sources, typeListItem.sourceType, typeListItem.pluginId, parentForm, Model.MainModel.ConnectionManager.LocalConnection, needToExposeFS);
            mpt.StartWithWaitForm();
            return true;
        }
    }
}
