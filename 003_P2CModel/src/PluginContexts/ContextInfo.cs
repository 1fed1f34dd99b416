/*
 * Holds the parameter objects and mount-plugin names of a plugin context, serialized as XML.
 * ContextData keeps the serialized parameters list alongside a type-keyed map built by
 * ParseParams, and AddParameter, ReplaceParameter and DeleteParameter update both under a lock on
 * the instance. Each registered parameter type also gets its own lock object, handed out by
 * GetLockContext. VFMountPlugins is paired with a set-like map so that AddVirtualFolder and
 * CheckVFMPlugins can test plugin names quickly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using UtilsLib.Generic;

using P2CModel.Model;
using P2CModel.NativeWrappers;

namespace P2CModel.PluginContexts
{
	/// <summary>
	/// The parameterless constructors in these classes let XmlSerializer create instances when it
	/// reads parameters back.
	/// </summary>
	[Serializable]
	public class CounterParams
	{
		public int ItemsCount;
		public int TotalItemsCount;

		public CounterParams() {	}
		public CounterParams(int itemsCount, int totalItemsCount)
		{
			ItemsCount = itemsCount;
			TotalItemsCount = totalItemsCount;
		}
	}

    [Serializable]
    public class SmartAnalyzerParams
    {
        public List<DetectorsDataFound> SaFoundDataList = new List<DetectorsDataFound>();

        public SmartAnalyzerParams()
        {
        }

        /// <summary>
        /// Keeps the given list itself rather than a copy.
        /// </summary>
        public SmartAnalyzerParams(List<DetectorsDataFound> SaFoundDataList)
        {
            this.SaFoundDataList = SaFoundDataList;
        }
    }

    [Serializable]
    public class ShowEncryptionWarningParams
    {
        /// <summary>
        /// Defaults to true, so the warning is shown unless Show is set to false.
        /// </summary>
        public bool Show = true;

        public ShowEncryptionWarningParams()
        {
            
        }

        public ShowEncryptionWarningParams(bool show)
        {
            Show = show;
        }
    }

    [Serializable]
	public class ContextData
	{
		/// <summary>
		/// Private and reached only through the two methods, so XmlSerializer, which writes public
		/// fields and properties, leaves it out.
		/// </summary>
		ObjectRef<DeletedFileReSearching> selection;
		public void SetSelection(ObjectRef<DeletedFileReSearching> val)
		{
			selection = val;
		}
		public ObjectRef<DeletedFileReSearching> GetSelection()
		{
			return selection;
		}
		public bool IsVirtualFolder = false;
		/// <summary>
		/// XmlArrayItem lists the element types the serializer accepts in parameters; a new
		/// parameter type also needs an entry here and a lock in the constructor.
		/// </summary>
		[XmlArray()]
		[XmlArrayItem(typeof(NEMXContext.NSFParams))]
		[XmlArrayItem(typeof(NEMXContext.GroupWiseParams))]
		[XmlArrayItem(typeof(NEMXContext.PSTParams))]
        [XmlArrayItem(typeof(NEMXContext.EDBParams))]
        [XmlArrayItem(typeof(NEMXContext.EDB2013Params))]
        [XmlArrayItem(typeof(ImageContext.ImageParams))]
		[XmlArrayItem(typeof(ImageContext.NTFSData))]
        [XmlArrayItem(typeof(ImageContext.NTFSParams))]
        [XmlArrayItem(typeof(CounterParams))]
		[XmlArrayItem(typeof(ImageContext.ImageData))]
        [XmlArrayItem(typeof(SmartAnalyzerParams))]
        [XmlArrayItem(typeof(ShowEncryptionWarningParams))]
		public ArrayList	parameters = new ArrayList();
		public string		URL = "";
        public List<string> VFMountPlugins;
        
        /// <summary>
        /// Built from parameters by ParseParams and kept in step by the add, replace and delete
        /// methods, with one entry per exact runtime type.
        /// </summary>
        Dictionary<Type, object> parsedParametrs = new Dictionary<Type, object>();
        Dictionary<Type, object> parametersLocks = new Dictionary<Type, object>();
        object defaultParameterLock = new object();
        /// <summary>
        /// Set of plugin names mirroring VFMountPlugins; every value stored is null.
        /// </summary>
        Dictionary<string, object> vfPluginsMap = new Dictionary<string, object>();

		/// <summary>
		/// Registers one lock object per parameter type; GetLockContext falls back to a single
		/// shared lock for any type missing here.
		/// </summary>
		public ContextData()
		{
            parametersLocks.Add(typeof(NEMXContext.EDBParams), new object());
            parametersLocks.Add(typeof(NEMXContext.EDB2013Params), new object());
            parametersLocks.Add(typeof(NEMXContext.NSFParams), new object());
            parametersLocks.Add(typeof(NEMXContext.GroupWiseParams), new object());
            parametersLocks.Add(typeof(NEMXContext.PSTParams), new object());
            parametersLocks.Add(typeof(ImageContext.ImageParams), new object());
            parametersLocks.Add(typeof(ImageContext.NTFSData), new object());
            parametersLocks.Add(typeof(ImageContext.NTFSParams), new object());
            parametersLocks.Add(typeof(CounterParams), new object());
            parametersLocks.Add(typeof(ImageContext.ImageData), new object());
            parametersLocks.Add(typeof(SmartAnalyzerParams), new object());
            parametersLocks.Add(typeof(ShowEncryptionWarningParams), new object());
            
        }

        public void SetProvider(dorlafen.Interfaces.CaseDB.IDataProvider provider)
        {
            foreach (object param in parameters)
            {
                IDatabaseParameter idbParam = param as IDatabaseParameter;
                if (idbParam != null)
                {
                    idbParam.SetProvider(provider);
                }
            }
        }

        /// <summary>
        /// Must run once, after parameters and VFMountPlugins are filled (for example after
        /// deserialization) and before any lookup. A second call, or two parameters of the same
        /// type, makes Dictionary.Add throw ArgumentException.
        /// </summary>
        internal void ParseParams()
        {
            foreach (object param in parameters)
            {
                parsedParametrs.Add(param.GetType(), param);
            }

            if (VFMountPlugins != null)
            {
                foreach (string key in VFMountPlugins)
                {
                    vfPluginsMap.Add(key, null);
                }
            }
        }


        /// <summary>
        /// Only the lookup is locked, and callers lock on the returned object themselves.
        /// Unregistered types all share defaultParameterLock and each lookup for one writes a trace
        /// warning.
        /// </summary>
        public object GetLockContext(Type lockType)
        {
            object theLock = null;
            lock (this)
            {
                if (!parametersLocks.TryGetValue(lockType, out theLock))
                {
                    System.Diagnostics.Trace.WriteLine("Lock for context type: " + lockType.ToString() + " is absent, add lock for this type, or program will be deadlocked", "Warning");
                    theLock = defaultParameterLock;
                }
            }

            return theLock;
        }

        public object this[Type parameterType]
        {
            get
            {
                object val = null;
                lock (this)
                {
                    parsedParametrs.TryGetValue(parameterType, out val);
                }
                return val;
            }
        }

        /// <summary>
        /// Throws ArgumentException if a parameter of the same exact type is already present;
        /// ReplaceParameter handles that case.
        /// </summary>
        public void AddParameter(object obj)
        {
            lock (this)
            {
                parsedParametrs.Add(obj.GetType(), obj);
                parameters.Add(obj);
            }
        }

        /// <summary>
        /// lock is re-entrant, so the nested AddParameter calls do not block. A database parameter
        /// already present is updated in place through Replace and stays the stored object, while
        /// any other kind is removed and the new object added.
        /// </summary>
        public void ReplaceParameter(object obj)
        {
            lock (this)
            {
                object val;
                if (!parsedParametrs.TryGetValue(obj.GetType(), out val))
                {
                    AddParameter(obj);
                    return;
                }

                IDatabaseParameter idbParam = val as IDatabaseParameter;
                if (idbParam != null)
                {
                    idbParam.Replace(obj as IDatabaseParameter);
                    return;
                }
                parameters.Remove(val);
                parsedParametrs.Remove(obj.GetType());
                AddParameter(obj);
            }
        }

        /// <summary>
        /// Returns false when no parameter of that type exists. A database parameter is also
        /// removed from the database after it leaves both collections.
        /// </summary>
        public bool DeleteParameter(Type parameterType)
        {
            lock (this)
            {
                object obj = null;
                if (parsedParametrs.TryGetValue(parameterType, out obj))
                {
                    parsedParametrs.Remove(parameterType);
                    parameters.Remove(obj);
                    IDatabaseParameter idbParam = obj as IDatabaseParameter;
                    if (idbParam != null)
                        idbParam.RemoveFromDatabase();
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// Scans parameters without taking the instance lock.
		/// </summary>
		public bool IsNEMXDatabase
		{
			get
			{
				foreach (Object parameter in parameters)
				{
					if (parameter is NEMXContext.INEMXParams)
						return true;
				}
				return false;
			}
		}
		
		public bool IsNTFSImage
		{
			get
			{
				foreach (Object parameter in parameters)
				{
					if (parameter is ImageContext.NTFSParams)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The first non-null list is copied into VFMountPlugins and every name is put in the map,
		/// where a repeated name throws ArgumentException. Later lists add only names not yet
		/// present, which keeps the list and the map matched.
		/// </summary>
		public void AddVirtualFolder(IEnumerable<string> vtfPlugins)
		{
			lock (this)
			{
				IsVirtualFolder = true;
                if (vtfPlugins != null)
                {
                    if (VFMountPlugins == null)
                    {
                        VFMountPlugins = new List<string>(vtfPlugins);
                        foreach (string key in vtfPlugins)
                        {
                            vfPluginsMap.Add(key, null);
                        }
                    }
                    else
                    {
                        foreach (string key in vtfPlugins)
                        {
                            if (!vfPluginsMap.ContainsKey(key))
                            {
                                vfPluginsMap.Add(key, null);
                                VFMountPlugins.Add(key);
                            }
                        }
                    }
                }
			}
		}

        /// <summary>
        /// With no plugins recorded, the argument list itself is returned; otherwise a new list of
        /// the names not yet in the map is returned. Example: with A and B recorded, an input of B
        /// and C returns just C.
        /// </summary>
        public List<string> CheckVFMPlugins(List<string> vtfPlugins)
        {
            lock (this)
            {
                if(VFMountPlugins != null)
                {
                    List<string> newPlugins = new List<string>();
                    foreach(string key in vtfPlugins)
                    {
                        if(!vfPluginsMap.ContainsKey(key))
                        {
                            newPlugins.Add(key);
                        }
                    }
                    return newPlugins;
                }
                return vtfPlugins;
            }
        }
	}
}
