/*
 * Holds one access control entry of a registry key's security data. Named streams fill the entry
 * as they are processed: five known names go into string fields, and any other name goes to the
 * base class. The values are then exposed through read-only properties.
 */
using System;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Registry
{
  [NodeType("Registry")]
  public class RegistryACESecurityNode : StorageNode
  {
    /// <summary>
    /// Each field starts as an empty string, so a property reads "" until its stream has been
    /// processed.
    /// </summary>
    private string type = "";
    private string permissions = "";
    private string sid = "";
    private string dwpermissions = "";
    private string flags = "";
    
    public RegistryACESecurityNode(INode parent, StorageWrapper storage)
      : base(parent, storage)
    {
    }

    public override bool CanBeIndexed { get { return false; } }

    internal override string PropertyResourcePrefics { get { return "Properties.Registry."; } }
    
    #region RAW nodes
    /// <summary>
    /// Stream names are matched against the constants in Names. A repeated name overwrites the
    /// earlier value.
    /// </summary>
    protected override void ProcessStream(IStreamValue stream)
    {
      switch (stream.Name)
      {
        case P2CModel.Nodes.Storage.Registry.RegistryNames.Names.reg_prop_ace_type:
          // The cast needs the stream value to be a string or null, because any other type throws
          // InvalidCastException.
          type = (string)stream.Value;
          break;
        case P2CModel.Nodes.Storage.Registry.RegistryNames.Names.reg_prop_ace_sid:
          sid = (string)stream.Value;
          break;
        case P2CModel.Nodes.Storage.Registry.RegistryNames.Names.reg_prop_ace_permissions:
          permissions = (string)stream.Value;
          break;
        case P2CModel.Nodes.Storage.Registry.RegistryNames.Names.reg_prop_ace_flags:
          flags = (string)stream.Value;
          break;
        case P2CModel.Nodes.Storage.Registry.RegistryNames.Names.reg_prop_ace_dwpermissions:
          dwpermissions = (string)stream.Value;
          break;
        // Names that are not ACE properties keep the base class's handling.
        default: base.ProcessStream(stream); break;
      }
    }

    #endregion

    public string Type { get { return type; } }
    public string SID { get { return sid; } }
    public string Permissions { get { return permissions; } }
    public string DWPermissions { get { return dwpermissions; } }
    public string Flags { get { return flags; } }

    public class RegACESecurityNodeGenerator : IStorageNodeGenerator
    {
      public StorageNode CreateNode(INode parent, StorageWrapper storage)
      {
        return new RegistryACESecurityNode(parent, storage);
      }
    }
  }
}
