using System.IO;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using UtilsLib.Generic;

namespace Security.Tests.P2CModel
{
    /// <summary>
    /// A new case in a folder, made the active one, with a folder of files mounted as evidence and read.
    /// </summary>
    internal static class FolderEvidence
    {
        public static MountPointNode Mount(Model model, string dir, string evidence)
        {
            Case activeCase = Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            model.ActiveCase = activeCase;
            var mountPoint = new ObjectRef<MountPointNode>(null);
            var connection = model.ConnectionManager.LocalConnection;
            activeCase.CaseNode.CreateMountPoint(evidence, null, MountSourceType.FolderStandAlone, connection.IpAddress, connection.Port, null, mountPoint);
            mountPoint.Value.Read();
            return mountPoint.Value;
        }
    }
}
