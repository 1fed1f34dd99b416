/*
 * Keeps one ContextData entry per URL for a piece of evidence, and turns the whole set into an
 * encrypted Base64 string and back. Create decodes and deserializes that string, then rebuilds the
 * URL index and attaches a data provider to each entry; GetSerializedString does the reverse.
 * Instance methods lock the object and keep the public contextDatas list and the private
 * condextDataMap dictionary in step. Two static type tables decide which parameters count as
 * logable and which ones UpdateSomeContextParameters copies over.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using dorlafen.Interfaces.CaseDB;
using dorlafen.Interfaces;

namespace P2CModel.PluginContexts
{
    [Serializable]
    public class EvidenceContextData
    {
        /// <summary>
        /// Order matters: UpdateSomeContextParameters takes the first type in this order that an
        /// incoming entry holds, so it replaces at most one parameter. An entry holding both
        /// NTFSData and ImageData has only its NTFSData replaced.
        /// </summary>
        private static Type[] paramsToSave;
        public static readonly Type[] LogableContextParams;

        /// <summary>
        /// Its values are all null and it acts only as a set of types. GetLogableParams matches on
        /// the exact runtime type, so subclasses of these types are not treated as logable.
        /// </summary>
        private static Dictionary<Type, object> logableHelperMap;

        static EvidenceContextData()
        {
            paramsToSave =
                new Type[]
                {
                    typeof(ImageContext.NTFSData),
                    typeof(ImageContext.ImageParams),
                    typeof(CounterParams),
                    typeof(ShowEncryptionWarningParams),
                    typeof(ImageContext.ImageData)
                };

            LogableContextParams = new Type[]
                {
                    typeof(NEMXContext.EDBParams),
                    typeof(NEMXContext.EDB2013Params),
                    typeof(NEMXContext.NSFParams),
                    typeof(NEMXContext.GroupWiseParams),
                    typeof(NEMXContext.PSTParams),
                    typeof(ImageContext.NTFSParams)
                };

            logableHelperMap = new Dictionary<Type, object>();
            foreach (Type type in EvidenceContextData.LogableContextParams)
            {
                logableHelperMap.Add(type, null);
            }
        }

        /// <summary>
        /// Returns null for null input. Text that contains the class name is treated as
        /// already-plain serialized data; anything else must be valid Base64, or FromBase64String
        /// throws FormatException. Duplicate URLs in the stored list make the dictionary Add throw.
        /// </summary>
        public static EvidenceContextData Create(String data, IDataProvider provider)
        {
            if (data == null)
                return null;

            string decryptedData = data;
            if (!data.Contains("EvidenceContextData"))
            {
                var bytes = Convert.FromBase64String(data);
                decryptedData = Utils.LogCryptor.Decrypt(bytes);
            }

            EvidenceContextData evidenceContextData = Serializer<EvidenceContextData>.Deserialize(decryptedData);
            // The URL index is rebuilt here from the deserialized list, so lookups by URL work
            // only after this loop has run.
            foreach (ContextData d in evidenceContextData.contextDatas)
            {
                d.ParseParams();
                evidenceContextData.condextDataMap.Add(d.URL, d);
                d.SetProvider(provider);
            }
            return evidenceContextData;
        }

        /// <summary>
        /// Serializes under the lock so the list cannot change partway through. The result is
        /// always the encrypted Base64 form, which Create recognizes because the class name does
        /// not appear in it.
        /// </summary>
        public String GetSerializedString()
        {
            String serializedData;
            lock (this)
            {
                serializedData = Serializer<EvidenceContextData>.Serialize(this);
            }
            byte[] encrypted = Utils.LogCryptor.Encrypt(serializedData);
            return Convert.ToBase64String(encrypted);
        }


        /// <summary>
        /// Returns null for an unknown URL, but an empty list for a known URL that has no logable
        /// parameters. Null parameters are skipped.
        /// </summary>
        public List<Object> GetLogableParams(String url)
        {
            lock (this)
            {
                ContextData cd;
                if (condextDataMap.TryGetValue(url, out cd))
                {
                    var result = new List<Object>();
                    foreach (object param in cd.parameters)
                    {
                        if (param != null && logableHelperMap.ContainsKey(param.GetType()))
                            result.Add(param);
                    }
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Get-or-create: a missing URL gets a new entry that is added to both the dictionary and
        /// the list, so it is serialized later. JustGetContextData below never creates an entry and
        /// returns null instead.
        /// </summary>
        public ContextData GetContextData(String url)
        {
            ContextData res = null;
            lock (this)
            {
                if (!condextDataMap.TryGetValue(url, out res))
                {
                    res = new ContextData();
                    res.URL = url;
                    condextDataMap.Add(url, res);
                    contextDatas.Add(res);
                }
            }
            return res;
        }

        public ContextData JustGetContextData(String url)
        {
            ContextData res = null;
            lock (this)
            {
                condextDataMap.TryGetValue(url, out res);
            }
            return res;
        }

        /// <summary>
        /// Calls GetContextData while already holding the lock. This works because C# locks are
        /// reentrant for the same thread.
        /// </summary>
        public void AddVirtualFolder(String url, IEnumerable<String> vtfPlugins)
        {
            lock (this)
            {
                ContextData data = GetContextData(url);
                data.AddVirtualFolder(vtfPlugins);
            }
        }

        /// <summary>
        /// For an unknown URL, the caller's own list instance is returned unchanged.
        /// </summary>
        public List<String> CheckVFMPlugins(String url, List<String> vtfPlugins)
        {
            lock (this)
            {
                ContextData res = null;
                if (condextDataMap.TryGetValue(url, out res))
                {
                    return res.CheckVFMPlugins(vtfPlugins);
                }
                else
                    return vtfPlugins;
            }
        }

        public void RemoveContextData(String url)
        {
            lock (this)
            {
                ContextData res = null;
                if (condextDataMap.TryGetValue(url, out res))
                {
                    contextDatas.Remove(res);
                    condextDataMap.Remove(url);
                }
            }
        }

        /// <summary>
        /// VFMountPlugins is assigned only when the URL is found; otherwise it keeps the caller's
        /// value and the method returns false.
        /// </summary>
        public bool IsVirtualFolder(string url, ref List<string> VFMountPlugins)
        {
            lock (this)
            {
                ContextData res = null;

                if (condextDataMap.TryGetValue(url, out res))
                {
                    VFMountPlugins = res.VFMountPlugins;
                    return res.IsVirtualFolder;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses a plain prefix test, so checkpoint "a/b" keeps both "a/b/c" and "a/bc". An empty
        /// checkpoint list would remove everything, but Clear handles that case separately.
        /// </summary>
        private Boolean NeedToRemove(List<String> checkpointURLs, String urlContext)
        {
            Boolean result = true;
            foreach (String checkpointURL in checkpointURLs)
            {
                if (urlContext.StartsWith(checkpointURL))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// With checkpoints, it keeps only entries under one of them. The keys are collected first
        /// because removing from the dictionary while enumerating its Keys throws
        /// InvalidOperationException. An empty list removes every entry.
        /// </summary>
        public void Clear(List<String> checkpointURLs)
        {
            lock (this)
            {
                if (checkpointURLs.Count > 0)
                {
                    List<String> urlsToRemove = new List<string>();
                    foreach (String urlContext in condextDataMap.Keys)
                    {
                        if (NeedToRemove(checkpointURLs, urlContext))
                        {
                            urlsToRemove.Add(urlContext);
                        }
                    }

                    foreach (String ulr in urlsToRemove)
                    {
                        ContextData data = condextDataMap[ulr];
                        contextDatas.Remove(data);
                        condextDataMap.Remove(ulr);
                    }
                }
                else
                {
                    condextDataMap.Clear();
                    contextDatas.Clear();
                }
            }
        }

        public bool HasContextData(String url)
        {
            bool result = false;
            lock (this)
            {
                result = condextDataMap.ContainsKey(url);
            }
            return result;

        }

        /// <summary>
        /// Defaults to DateTime.MinValue; nothing in this class sets it.
        /// </summary>
        public DateTime CreationTime = DateTime.MinValue;
        /// <summary>
        /// The list is the serialized form and the dictionary is only an index over it. Changing
        /// the list directly from outside bypasses the index.
        /// </summary>
        public List<ContextData> contextDatas = new List<ContextData>();
        private Dictionary<String, ContextData> condextDataMap = new Dictionary<String, ContextData>();

        /// <summary>
        /// For a known URL it replaces at most one parameter from paramsToSave. For a new URL it
        /// adds the incoming ContextData object itself, which is then shared with newOne. Returns
        /// true if anything changed. Only this instance is locked, not newOne.
        /// </summary>
        public bool UpdateSomeContextParameters(EvidenceContextData newOne)
        {
            bool result = false;
            lock (this)
            {
                foreach (ContextData d in newOne.contextDatas)
                {
                    ContextData contextData = null;
                    if (condextDataMap.TryGetValue(d.URL, out contextData))
                    {
                        Object param = null;
                        foreach (Type t in paramsToSave)
                        {
                            param = d[t];
                            if (param != null)
                                break;
                        }

                        if (param != null)
                        {
                            contextData.ReplaceParameter(param);
                            result = true;
                        }
                    }
                    else
                    {
                        contextDatas.Add(d);
                        condextDataMap.Add(d.URL, d);
                        result = true;
                    }
                }
            }
            return result;
        }
    }
}
