/*
 * Stores the string keys shared by the registry nodes, covering property names such as "ace_type"
 * and object paths such as "Registry/SACL". They are declared const because switch case labels, as
 * in the ACE node, need compile-time constants. Callers compile the literal values into their own
 * code, so changing a value means rebuilding every assembly that uses it.
 */
using System;

namespace P2CModel.Nodes.Storage.Registry.RegistryNames
{
  public class Names
  {
    public const String reg_prop_key_name = "key_name";
    public const String reg_prop_val_name = "val_name";
    public const String reg_prop_val_data = "val_data";
    public const String reg_prop_val_type = "val_type";
    public const String reg_prop_val_md5 = "val_md5";
    public const String reg_prop_val_sha1 = "val_sha1";
    public const String reg_obj_sacl = "Registry/SACL";
    public const String reg_obj_dacl = "Registry/DACL";
    public const String reg_prop_key_sk_rec = "sk_record_offset";
    public const String reg_prop_key_index = "key_index";
    public const String reg_prop_key_hash = "key_hash";
    public const String reg_prop_key_number_of_subkeys = "number_of_subkeys";
    public const String reg_prop_ace_type = "ace_type";
    public const String reg_prop_ace_sid = "ace_sid";
    public const String reg_prop_ace_permissions = "ace_permissions";
    public const String reg_prop_ace_dwpermissions = "ace_dwpermissions";
    public const String reg_prop_ace_flags = "ace_flags";
  }
}
