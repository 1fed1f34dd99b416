/*
 * Appends a multi-line, localised description of a mounted evidence to a StringBuilder. Every
 * label is a resource message whose key is the given prefix plus a fixed suffix, so one method
 * serves several log texts. It writes the name and source, then the plugin type when there is one,
 * then the storage types and any logable parameters. Each section starts on its own tab-indented
 * line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;

namespace P2CModel.LogLogic
{
	public static class MountPointLogger
	{
		public static void LogMountedEvidences(MountPointNode mpNode, string resourcePrefics, StringBuilder sb)
		{
			string rp = resourcePrefics;

			sb.AppendFormat(Model.Model.MainModel.ResourceManager.GetMessage(rp + "AddedEvidence"), mpNode.Name);
			sb.Append("\r\n\t" + Model.Model.MainModel.ResourceManager.GetMessage(rp + "Source"));
			sb.Append(mpNode.Source);
			if (mpNode.PluginId != null)
			{
				sb.Append("\r\n\t" + Model.Model.MainModel.ResourceManager.GetMessage(rp + "MountedAs"));
				sb.Append(Model.Model.MainModel.ResourceManager.GetHeader("EvidenceType." + mpNode.PluginId));
			}
			sb.Append("\r\n\t" + Model.Model.MainModel.ResourceManager.GetMessage(rp + "MountedStorage"));
			// Storage types follow one another with a space after each one, the last one included.
			foreach (StorageNode sn in mpNode.Nodes)
			{
				sb.Append(sn.StorageType);
				sb.Append(" ");
			}
			List<object> parameters = mpNode.GetLogableParams();
			if (parameters != null && parameters.Count > 0)
			{
				sb.Append("\r\n\t" + Model.Model.MainModel.ResourceManager.GetMessage(rp + "MountedParameters"));
				bool first = true;
				foreach (object obj in parameters)
				{
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        sb.Append("\r\n\t");
                    }
                    // Each parameter after the first starts a new tab-indented line, and tabs
                    // inside its own text gain four spaces. For example, a, tab, b is written as
                    // a, tab, four spaces, b, which keeps its inner lines indented under the
                    // section.
                    sb.Append(obj.ToString().Replace("\t", "\t    "));
				}
			}
		}
	}
}
