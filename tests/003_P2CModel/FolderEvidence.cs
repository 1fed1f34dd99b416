using System.IO;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using UtilsLib.Generic;

namespace Security.Tests.P2CModel
{
    /// <summary>
    /// A new case in a folder, made the active one, with a folder of files mounted as evidence (under the name
    /// given, as the command line names it) and read.
    /// </summary>
    internal static class FolderEvidence
    {
        public static MountPointNode Mount(Model model, string dir, string evidence, string name = null)
        {
            Case activeCase = Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            model.ActiveCase = activeCase;
            var mountPoint = new ObjectRef<MountPointNode>(null);
            var connection = model.ConnectionManager.LocalConnection;
            activeCase.CaseNode.CreateMountPoint(evidence, name, MountSourceType.FolderStandAlone, connection.IpAddress, connection.Port, null, mountPoint);
            mountPoint.Value.Read();
            return mountPoint.Value;
        }
    }
}
