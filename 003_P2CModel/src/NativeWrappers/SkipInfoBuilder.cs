/*
 * Records items to be skipped from mail storage nodes and serializes them into a byte blob.
 * AddToSkipInfo turns a message, folder or mailbox node into a SkipItemInfo and groups it under a
 * hash of its mount point's registry URL. BuildSkipInfo then writes every group into one
 * length-prefixed binary layout. SkipItemInfo can also be rebuilt from a native array of string
 * pointers or read back from a stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;

namespace P2CModel.NativeWrappers
{
  /// <summary>
  /// One skipped item, held as seven strings that are serialized in a fixed order.
  /// </summary>
  public class SkipItemInfo
  {
    string storageStringId;
    string evidenceName;
    string storageName;
    string storageType;
    string dateTimeString;
    string type;
    string rootStringId;

    public SkipItemInfo(string storageStringId, string evidenceName, string storageName, string storageType, string dateTimeString, string type, string rootStringId)
    {
      this.storageStringId = storageStringId;
      this.evidenceName = evidenceName;
      this.storageName = storageName;
      this.storageType = storageType;
      this.dateTimeString = dateTimeString;
      this.type = type;
      this.rootStringId = rootStringId;
    }
    public SkipItemInfo() { }
    /// <summary>
    /// Writes evidenceName before storageStringId, which differs from the constructor's argument
    /// order; ReadFromReader must keep exactly this order.
    /// </summary>
    public void WriteToWriter(BinaryWriter writer)
    {
      UtilsLib.Utills.ParseHelper.WriteWString(writer, evidenceName);
      UtilsLib.Utills.ParseHelper.WriteWString(writer, storageStringId);
      UtilsLib.Utills.ParseHelper.WriteWString(writer, storageName);
      UtilsLib.Utills.ParseHelper.WriteWString(writer, storageType);
      UtilsLib.Utills.ParseHelper.WriteWString(writer, dateTimeString);
      UtilsLib.Utills.ParseHelper.WriteWString(writer, type);
      UtilsLib.Utills.ParseHelper.WriteWString(writer, rootStringId);
    }
    public void ReadFromReader(BinaryReader reader)
    {
      evidenceName = UtilsLib.Utills.ParseHelper.ReadWString(reader);
      storageStringId = UtilsLib.Utills.ParseHelper.ReadWString(reader);
      storageName = UtilsLib.Utills.ParseHelper.ReadWString(reader);
      storageType = UtilsLib.Utills.ParseHelper.ReadWString(reader);
      dateTimeString = UtilsLib.Utills.ParseHelper.ReadWString(reader);
      type = UtilsLib.Utills.ParseHelper.ReadWString(reader);
      rootStringId = UtilsLib.Utills.ParseHelper.ReadWString(reader);
    }
    /// <summary>
    /// Treats the array as consecutive groups of seven UTF-16 string pointers, so failedLength
    /// counts pointers, not items; for example, 14 yields two items.
    /// </summary>
    public static List<SkipItemInfo> ReadFromArray(IntPtr[] failedArr, int failedLength)
    {
      var lis = new List<SkipItemInfo>();
      for(int i = 0; i < failedLength; i += 7)
      {
        string evidenceName = Marshal.PtrToStringUni(failedArr[i]);
        // Slot 3 supplies the storage id, while slots 1 and 2 supply name and type, so the slot
        // order differs from the constructor order.
        string evidenceRootId = Marshal.PtrToStringUni(failedArr[i + 3]);
        string storageName = Marshal.PtrToStringUni(failedArr[i + 1]);
        string storageType = Marshal.PtrToStringUni(failedArr[i + 2]);
        string dateTimeString = Marshal.PtrToStringUni(failedArr[i + 4]);
        string type = Marshal.PtrToStringUni(failedArr[i + 5]);
        string rootStringId = Marshal.PtrToStringUni(failedArr[i + 6]);

        SkipItemInfo sii = new SkipItemInfo(evidenceRootId, evidenceName, storageName, storageType, dateTimeString, type, rootStringId);
        lis.Add(sii);
      }

      return lis;
    }
    public string StorageStringId
    {
      get { return storageStringId; }
    }
    public string EvidenceName
    {
      get { return evidenceName; }
    }
    public string StorageName
    {
      get { return storageName; }
    }
    public string StorageType
    {
      get { return storageType; }
    }
    public string DateTimeString
    {
      get { return dateTimeString; }
    }
    public string Type
    {
      get { return type; }
    }
    public string RootStringId
    {
      get { return rootStringId; }
    }
  }
  public class SkipInfoBuilder
  {
    Dictionary<string, List<SkipItemInfo>> skipInfo = new Dictionary<string, List<SkipItemInfo>>();
    public SkipInfoBuilder() { }
    /// <summary>
    /// Builds the prefix, then Source, '/', and PluginId; GetEvidenceHashId hashes this same
    /// string.
    /// </summary>
    public static string GetRegistryURL(MountPointNode mountPoint)
    {
      var sb = new StringBuilder();
      sb.Append(ProjectsDefinition.p2c_prefics);
      sb.Append(mountPoint.Source);
      sb.Append('/');
      sb.Append(mountPoint.PluginId);
      return sb.ToString();
    }
    /// <summary>
    /// Hashes the UTF-16LE bytes of the registry URL with SHA-1 and returns 40 lowercase hex
    /// characters with no dashes. Nodes under the same mount point therefore share one dictionary
    /// key.
    /// </summary>
    public static string GetEvidenceHashId(MountPointNode mountPoint)
    {
      var lRegUrl = GetRegistryURL(mountPoint);
      var hashProvider = new SHA1CryptoServiceProvider();
      var byteArr = Encoding.Unicode.GetBytes(lRegUrl);
      var str = BitConverter.ToString(hashProvider.ComputeHash(byteArr));
      return str.Replace("-", "").ToLower();
    }
    private static string BuildUserDefaultShortDateTimeString()
    {
      // Uses the current culture's default format of short date and long time, so the text varies
      // by machine locale.
      return DateTime.Now.ToString();
    }
    /// <summary>
    /// Nodes without a mount point, and node kinds other than NEMX message, folder or mailbox, add
    /// nothing.
    /// </summary>
    public void AddToSkipInfo(StorageNode storageNode)
    {
      MountPointNode mountPoint = storageNode.MountPointNode;
      if(mountPoint == null) return;
      SkipItemInfo sii = null;
      string evidenceHashId = GetEvidenceHashId(mountPoint);
      if(storageNode is NEMX_MessageNode)
      {
        if(storageNode.Parent is NEMX_FolderNode)
        {
          // Takes the last '/', the last ':', and the last ':' at or before that '/'. For
          // "a:Inbox/m:5" these are 7, 9 and 1, giving folder "Inbox", message ":5" and url
          // "Inbox:5".
          int indexMailbox = storageNode.URL.LastIndexOf("/");
          int indexMessage = storageNode.URL.LastIndexOf(":");
          int indexFolder = storageNode.URL.LastIndexOf(":", indexMailbox);
          // If any separator is missing, the message is skipped silently and no item is added.
          if(!(-1 == indexMailbox || -1 == indexMessage || -1 == indexFolder))
          {
            string url;
            string folder = storageNode.URL.Substring(indexFolder + 1, indexMailbox - indexFolder - 1);
            string message = storageNode.URL.Substring(indexMessage);
            url = folder + message;
            sii = new SkipItemInfo(url, mountPoint.Name, storageNode.Name, "Message", BuildUserDefaultShortDateTimeString(), "Manual", storageNode.Parent.URLName);
          }
        }
        else if (storageNode.Parent is NEMX_MailboxNode)
        {
          // A message directly under a mailbox keeps its own URLName as its id.
          sii = new SkipItemInfo(storageNode.URLName, mountPoint.Name, storageNode.Name, "Message", BuildUserDefaultShortDateTimeString(), "Manual", storageNode.Parent.URLName);
        }
      }
      else if(storageNode is NEMX_MailboxNode || storageNode is NEMX_FolderNode)
      {
        string storageType;
        string rootStringId = "root";
        if(storageNode is NEMX_FolderNode)
        {
          rootStringId = storageNode.Parent.URLName;
          storageType = "Folder";
        }
        else
        {
          rootStringId = "Database";
          storageType = "Mailbox";
        }
        // Folders are rooted at their parent's URLName, and mailboxes at the fixed "Database".
        sii = new SkipItemInfo(storageNode.URLName, mountPoint.Name, storageNode.Name, storageType, BuildUserDefaultShortDateTimeString(), "Manual", rootStringId);
      }
      if(sii != null)
      {
        List<SkipItemInfo> lastSkip;
        // The first item for a hash creates that hash's list; later items are appended in call
        // order, and duplicates are kept.
        if(skipInfo.TryGetValue(evidenceHashId, out lastSkip))
        {
          lastSkip.Add(sii);
        }
        else
        {
          var lis = new List<SkipItemInfo>();
          lis.Add(sii);
          skipInfo.Add(evidenceHashId, lis);
        }
      }
    }
    /// <summary>
    /// Stores the caller's dictionary itself, so later changes on either side are shared.
    /// </summary>
    public void SetSkipInfo(Dictionary<string, List<SkipItemInfo>> skipInfo)
    {
      this.skipInfo = skipInfo;
    }
    public byte[] BuildSkipInfo()
    {
      return BuildSkipInfo(skipInfo);
    }
    /// <summary>
    /// Layout: an int32 group count, then for each group its key string, an int32 item count, and
    /// each item's seven strings.
    /// </summary>
    public static byte[] BuildSkipInfo(Dictionary<string, List<SkipItemInfo>> skipInfo)
    {
      using(MemoryStream ms = new MemoryStream())
      using(BinaryWriter writer = new BinaryWriter(ms))
      {
        writer.Write(skipInfo.Count);
        foreach(var item in skipInfo)
        {
          UtilsLib.Utills.ParseHelper.WriteWString(writer, item.Key);
          writer.Write(item.Value.Count);
          foreach(var si in item.Value)
          {
            si.WriteToWriter(writer);
          }
        }

        // GetBuffer can return a buffer longer than the written data, so only the first Position
        // bytes are copied.
        byte[] skipInfoBytes = new byte[ms.Position];
        Array.Copy(ms.GetBuffer(), skipInfoBytes, ms.Position);
        return skipInfoBytes;
      }
    }
  }
}
