/*
 * Defines serializable data types for a case: key/value pair lists that keep a private dictionary
 * index next to the list, a block of investigator contact details, and the case record that holds
 * them. SerializableList and SerializableList2 round-trip through Serializer<T>, and their
 * Deserialize methods rebuild the dictionary from the loaded entries. SerializableList2 can also
 * rebuild it on demand through EnsureMap. Changes made through AddPair, RemovePair and
 * RemovePairWithKey lock the instance and update the dictionary and the list together. CaseInfo
 * forwards its investigator properties to its InvestigatorInformation object, and both ToString
 * methods build one tab-indented text block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// One string key with one string value. Equals is not overridden, so list operations such as
    /// Remove match a KeyPair by reference, not by content.
    /// </summary>
    [Serializable]
    public class KeyPair
    {
        public string Key;
        public string Value;

        // xml serialization won't work without parameterless constructor
        public KeyPair()
        {
        }

        public KeyPair(string key, string val)
        {
            this.Key = key;
            this.Value = val;
        }
    }

    /// <summary>
    /// A key with a list of values. In SerializableList2 this Values list is the same instance the
    /// dictionary holds, so a change made through either one shows up in both.
    /// </summary>
    [Serializable]
    public class KeyListValuePair
    {
        public string Key;
        public List<string> Values;

        public KeyListValuePair()
        {
        }

        public KeyListValuePair(string key, List<string> values)
        {
            this.Key = key;
            this.Values = values;
        }
    }

    /// <summary>
    /// A List&lt;KeyPair&gt; with a private key index. Only AddPair, RemovePair, RemovePairWithKey
    /// and Deserialize keep the index and the list in step; the inherited List methods change the
    /// list alone.
    /// </summary>
    [Serializable]
    public class SerializableList : List<KeyPair>
    {
        public string Serialize()
        {
            return Serializer<SerializableList>.Serialize(this);
        }

        /// <summary>
        /// After Serializer&lt;T&gt; loads the list, each pair is copied into innermap. A key that
        /// repeats in the data makes Dictionary.Add throw ArgumentException, and a null key throws
        /// ArgumentNullException.
        /// </summary>
        public static SerializableList Deserialize(string datastr)
        {
            SerializableList result = Serializer<SerializableList>.Deserialize(datastr);

            foreach (KeyPair pair in result)
            {
                result.innermap.Add(pair.Key, pair.Value);
            }

            return result;
        }

        Dictionary<string, string> innermap = new Dictionary<string, string>();
        /// <summary>
        /// Holds the opening of an ArrayOfKeyPair element, the root name XmlSerializer gives a
        /// List&lt;KeyPair&gt;-derived type, so a stored string can be checked by its start.
        /// </summary>
        public static string typeName = "<ArrayOfKeyPair";

        /// <summary>
        /// Reads the index without taking the lock. It sees only keys that were entered through
        /// AddPair or Deserialize.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return innermap.ContainsKey(key);
        }

        /// <summary>
        /// Adds only a key that is not yet present and returns true. For a key that already exists,
        /// the old value is kept and the call returns false.
        /// </summary>
        public bool AddPair(string key, string val)
        {
            lock (this)
            {
                if (innermap.ContainsKey(key) == false)
                {
                    innermap.Add(key, val);
                    Add(new KeyPair(key, val));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the key from the index, then removes this exact instance from the list. Because
        /// matching is by reference, pass the instance taken from the list.
        /// </summary>
        public void RemovePair(KeyPair pair)
        {
            lock (this)
            {
                if (innermap.Remove(pair.Key))
                    Remove(pair);
            }
        }

        /// <summary>
        /// Drops the index entry, then removes the first list entry with that key. RemoveAt runs
        /// inside the foreach, so the method returns at once rather than advancing the enumerator
        /// over a changed list, which would throw InvalidOperationException.
        /// </summary>
        public bool RemovePairWithKey(string key)
        {
            lock (this)
            {
                if (innermap.Remove(key))
                {
                    int i = 0;
                    foreach (KeyPair pair in this)
                    {
                        if (pair.Key == key)
                        {
                            RemoveAt(i);
                            return true;
                        }
                        ++i;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Works like SerializableList, but each key holds a list of values, and adding to an existing
    /// key merges the new values into it instead of refusing them.
    /// </summary>
    [Serializable]
    public class SerializableList2 : List<KeyListValuePair>
    {
        public string Serialize()
        {
            return Serializer<SerializableList2>.Serialize(this);
        }

        /// <summary>
        /// Each loaded entry's own Values list goes into the index. As in SerializableList, a key
        /// that repeats in the data makes Dictionary.Add throw.
        /// </summary>
        public static SerializableList2 Deserialize(string datastr)
        {
            SerializableList2 result = Serializer<SerializableList2>.Deserialize(datastr);

            foreach (KeyListValuePair pair in result)
            {
                result.innermap.Add(pair.Key, pair.Values);
            }

            return result;
        }

        /// <summary>
        /// Wraps each value in a one-element list, and AddPair merges repeated keys. For example,
        /// [("a","1"),("a","2"),("b","1")] becomes a:["1","2"] and b:["1"].
        /// </summary>
        public static SerializableList2 Convert(SerializableList oldList)
        {
            SerializableList2 res = new SerializableList2();
            foreach (KeyPair pair in oldList)
                res.AddPair(pair.Key, new List<string>() { pair.Value });
            return res;
        }

        Dictionary<string, List<string>> innermap = new Dictionary<string, List<string>>();

        /// <summary>
        /// Rebuilds the index from the list when the index is empty but the list is not, for
        /// example after entries were added through inherited List methods. When keys repeat, the
        /// first entry wins. An index that is only partly filled is left as it is.
        /// </summary>
        private void EnsureMap()
        {
            lock (this)
            {
                if (innermap.Count == 0 && Count > 0)
                    foreach (KeyListValuePair pair in this)
                        if (!innermap.ContainsKey(pair.Key))
                            innermap.Add(pair.Key, pair.Values);
            }
        }

        public bool ContainsKey(string key)
        {
            EnsureMap();
            return innermap.ContainsKey(key);
        }

        public bool AddPair(string key, List<string> values)
        {
            // Monitor locks are reentrant, so the second lock taken inside EnsureMap on the same
            // thread does not deadlock.
            lock (this)
            {
                EnsureMap();
                List<string> inner;
                bool contains = innermap.TryGetValue(key, out inner);
                // A new key stores the caller's list itself, shared by the index and the new
                // entry, so any duplicates in that list are kept as given.
                if (!contains) {
                    innermap.Add(key, values);
                    Add(new KeyListValuePair(key, values));
                    return true;
                }
                else {
                    // Merges values in their order and skips any already present. With a:[x],
                    // adding [x,y] appends y and returns true; adding [x] adds nothing and returns
                    // false. Adding [y,y] adds y only once.
                    bool added = false;
                    foreach (string s in values) {
                        if (!inner.Contains(s)) {
                            inner.Add(s);
                            added = true;
                        }
                    }
                    return added;
                }
            }
        }

        public void RemovePair(KeyListValuePair pair)
        {
            lock (this)
            {
                // The index is ensured first so that a key present only in the list is still
                // found. The list Remove then matches this instance by reference.
                EnsureMap();
                if (innermap.Remove(pair.Key))
                    Remove(pair);
            }
        }

        public bool RemovePairWithKey(string key)
        {
            lock (this)
            {
                EnsureMap();
                if (innermap.Remove(key))
                {
                    int i = 0;
                    foreach (KeyListValuePair pair in this)
                    {
                        if (pair.Key == key)
                        {
                            RemoveAt(i);
                            return true;
                        }
                        ++i;
                    }
                }
            }
            return false;
        }

    }

    /// <summary>
    /// All fields start as empty strings, so the Replace calls in ToString do not meet null unless
    /// a caller sets one to null.
    /// </summary>
    [Serializable]
    public class InvestigatorInformation
    {
        public string InvestigatorName = "";
        public string CaseDescription = "";
        public string AgencyCompany = "";
        public string Address = "";
        public string Phone = "";
        public string Fax = "";
        public string Email = "";
        public string Comments = "";

        public override string ToString()
        {
            StringBuilder res = new StringBuilder();

            // Each field goes on its own line, after a CRLF and a tab. In Description and Comments
            // only CRLF pairs become spaces, so a lone LF is left in the text.
            res.Append("\r\n\tDescription: ");
            res.Append(CaseDescription.Replace("\r\n", " "));

            res.Append("\r\n\tInvestigator name: ");
            res.Append(InvestigatorName);

            res.Append("\r\n\tAgency/Company: ");
            res.Append(AgencyCompany);

            res.Append("\r\n\tAddress: ");
            res.Append(Address);

            res.Append("\r\n\tPhone: ");
            res.Append(Phone);

            res.Append("\r\n\tFax: ");
            res.Append(Fax);

            res.Append("\r\n\tEmail: ");
            res.Append(Email);

            res.Append("\r\n\tComments: ");
            res.Append(Comments.Replace("\r\n", " "));

            return res.ToString();
        }

    }

    /// <summary>
    /// XmlType makes XmlSerializer use RecentCaseInfo as this type's XML name instead of CaseInfo.
    /// </summary>
    [Serializable]
    [XmlType("RecentCaseInfo")]
    public class CaseInfo
    {
        public int Version;
        public string CaseName = "";
        public string Product = "";
        [NonSerialized]
        public InvestigatorInformation InvestigatorInformation = new InvestigatorInformation();
        public string UsersPersonalInfo;
        public SerializableList2 VfsDetected;
        public List<string> OpenedTabs;

        /// <summary>
        /// These properties read and write the InvestigatorInformation object. Replacing that
        /// object changes what they return, and if it is null they throw NullReferenceException.
        /// </summary>
        public string InvestigatorName
        {
            get
            {
                return InvestigatorInformation.InvestigatorName;
            }
            set
            {
                InvestigatorInformation.InvestigatorName = value;
            }
        }

        public string CaseDescription
        {
            get
            {
                return InvestigatorInformation.CaseDescription;
            }
            set
            {
                InvestigatorInformation.CaseDescription = value;
            }
        }

        public string AgencyCompany
        {
            get
            {
                return InvestigatorInformation.AgencyCompany;
            }
            set
            {
                InvestigatorInformation.AgencyCompany = value;
            }
        }

        public string Address
        {
            get
            {
                return InvestigatorInformation.Address;
            }
            set
            {
                InvestigatorInformation.Address = value;
            }
        }

        public string Phone
        {
            get
            {
                return InvestigatorInformation.Phone;
            }
            set
            {
                InvestigatorInformation.Phone = value;
            }
        }

        public string Fax
        {
            get
            {
                return InvestigatorInformation.Fax;
            }
            set
            {
                InvestigatorInformation.Fax = value;
            }
        }

        public string Email
        {
            get
            {
                return InvestigatorInformation.Email;
            }
            set
            {
                InvestigatorInformation.Email = value;
            }
        }

        public string Comments
        {
            get
            {
                return InvestigatorInformation.Comments;
            }
            set
            {
                InvestigatorInformation.Comments = value;
            }
        }

        /// <summary>
        /// The name line has no leading newline, and every line of the investigator block that
        /// follows starts with CRLF, so the result is one tab-indented block.
        /// </summary>
        public override string ToString()
        {
            StringBuilder res = new StringBuilder();
            res.Append("\tName: ");
            res.Append(CaseName);

            res.Append("\r\n\tProduct: ");
            res.Append(Product);

            res.Append(InvestigatorInformation.ToString());
            return res.ToString();
        }
    }
}
