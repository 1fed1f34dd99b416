/*
 * Holds the area-search settings: an on/off map of detection categories, a deep-enumeration switch
 * and a list of plugin names to skip. SearchInfo keeps one of these in its SearchParams list. When
 * SearchInfo builds its native buffer, it writes Id and then calls WriteToBuffer. When it builds
 * report text, it calls ToString(SearchInfo). Categories and Groups are computed views that are
 * rebuilt on each read.
 */
using System;
using UtilsLib.Generic;
using System.Collections.Generic;
using P2CTypes;
using P2CModel.Model;
using System.IO;
using UtilsLib.Utills;
using P2CModel.NodesLogic;
using System.ComponentModel;
namespace P2CModel.Tasks.Helpers
{
    [Serializable]
    public class SearchAreaParams : ISearchParams
    {
        public bool CheckDigitalSignatures = false;

        // for reflection!
        public SerializableDictionary<string, bool> Categories{
            // Each UsedCategories entry is re-keyed by the localized header
            // "Nodes.FileType.Category" plus the enum's integer value, keeping its flag. The
            // result is a new dictionary on every read, and the setter discards whatever is
            // assigned.
            get
            {
                SerializableDictionary<string, bool> dctNewCat = new SerializableDictionary<string, bool>();

                foreach (DetectCategoryType key in UsedCategories.Keys)
                {
                    dctNewCat.Add(Model.Model.MainModel.ResourceManager.GetHeader(string.Format("Nodes.FileType.Category{0}", (int)key)), UsedCategories[key]);
                }

                return dctNewCat;
            }
            set {
            }
        }

        // for reflection!
        public SerializableDictionary<string, bool> Groups
        {
            // Delegates to RecursiveSearchGroups, passing the current skip list; the setter
            // discards assigned values.
            get
            {
                return RecursiveSearchGroups.GetGroups(skipPluginsList);
            }
            set {
            }
        }
        public bool DeepEnumerate = true;
        /// <summary>
        /// Names written by WriteToBuffer and listed by ToString only while DeepEnumerate is on.
        /// </summary>
        public List<string> skipPluginsList = new List<string>();

        public SerializableDictionary<DetectCategoryType, bool> UsedCategories = new SerializableDictionary<DetectCategoryType, bool>();

        public SearchAreaParams()
        {
            CheckDigitalSignatures = false;
            // All fifteen categories start enabled, and SetChecked can only change categories
            // added here.
            UsedCategories.Add(DetectCategoryType.Internet, true);
            UsedCategories.Add(DetectCategoryType.Image, true);
            UsedCategories.Add(DetectCategoryType.Archive, true);
            UsedCategories.Add(DetectCategoryType.Office, true);
            UsedCategories.Add(DetectCategoryType.Flash, true);
            UsedCategories.Add(DetectCategoryType.Accessibility, true);
            UsedCategories.Add(DetectCategoryType.Audio, true);
            UsedCategories.Add(DetectCategoryType.OperatingSystems, true);
            UsedCategories.Add(DetectCategoryType.Outlook, true);
            UsedCategories.Add(DetectCategoryType.Database, true);
            UsedCategories.Add(DetectCategoryType.SQLiteDB, true);
            UsedCategories.Add(DetectCategoryType.PhysicalStore, true);
            UsedCategories.Add(DetectCategoryType.Chat, true);
            UsedCategories.Add(DetectCategoryType.EDiscovery, true);
            UsedCategories.Add(DetectCategoryType.Other, true);
        }
        public void SetChecked(DetectCategoryType detectCategory, bool isChecked)
        {
            // A category that is not already in the map is ignored rather than added.
            if (UsedCategories.ContainsKey(detectCategory))
            {
                UsedCategories[detectCategory] = isChecked;
            }
        }

        public bool GetChecked(DetectCategoryType detectCategory)
        {
            // A category that is not in the map reads as false, because TryGetValue leaves the
            // default value.
            bool res = false;
            UsedCategories.TryGetValue(detectCategory, out res);
            return res;
        }

        /// <summary>
        /// SearchInfo.CreateBuffer writes this tag just before this object's WriteToBuffer payload.
        /// </summary>
        public int Id{get{return 24;}}

        public void MakeStrDates()
        {
        }
		public void WriteToBuffer(SearchInfo searchInfo, BinaryWriter sw)
		{
		    // The payload is the DeepEnumerate flag, an Int32 count of skipped plugins, then each
		    // name in list order.
		    sw.Write(DeepEnumerate);
            sw.Write(skipPluginsList.Count);
            foreach(string param in skipPluginsList)
            {
                sw.WriteWString(param);
            }
		}

        public string ToString(SearchInfo searchInfo)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("\r\n\t");
            sb.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Area.Internal"));
            sb.Append(DeepEnumerate);
            // Plugins are listed only when deep enumeration is on, and every name is followed by
            // ", ", including the last.
            if (DeepEnumerate)
            {
                sb.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Area.SkipPlugins"));
                foreach (string plugin in skipPluginsList)
                {
                    sb.Append(plugin);
                    sb.Append(", ");
                }
            }
            return sb.ToString();
        }
    }
}
