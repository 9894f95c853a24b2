/*
 * Assigns a unique section key of bounded length to each long object name and can write the
 * name/key pairs to a serializer stream and read them back. nameKeyMapList maps each name to a
 * pair of that name and its key. keyList records every key in use, so new keys never repeat one
 * already taken.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Collections;
using Melnotro.Sch.Base.Utils;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.ImportExport.Types
{
    public class SchDataComponentSectionKeyList
    {
        private SortedDictionary<string, Tuple<string, string>> nameKeyMapList;
        private SortedList<string, object> keyList;

        public SchDataComponentSectionKeyList()
        {
            nameKeyMapList = new SortedDictionary<string, Tuple<string, string>>();
            keyList = new SortedList<string, object>();
        }

        public void ClearAll()
        {
            nameKeyMapList.Clear();
            keyList.Clear();
        }

        /// <summary>
        /// Creates section key for the object, adds one and 
        /// a pair of objectName/sectionKey in the global lists
        /// </summary>
        /// <param name="name">the object name</param>
        /// <param name="maxKeyLength">the maximum length of key allowed</param>
        public void AddKey(string name, int maxKeyLength)
        {
            // Only names at least maxKeyLength long get a key. GetKey returns shorter or empty
            // names unchanged.
            if ((string.IsNullOrEmpty(name)) || (name.Length < maxKeyLength))
            {
                return;
            }

            string key = name.Substring(0, maxKeyLength);
            int suffixNumber = 1;
            string fullKey = key;

            // create a unique key that not identical for any existing (and different) model name.
            // When searching models in libraries case sentitive is not important.
            // Can't be ended by a ' '
            while ((keyList.ContainsKey(fullKey)) || ((fullKey.Length > 30) && (fullKey[30] == ' ')))
            {
                // Each retry appends the next number, shortening the base just enough to stay
                // within maxKeyLength. With a limit of 8 and "RESISTOR" taken, the next keys are
                // "RESISTO1", "RESISTO2" and so on, and at suffix 10 the key becomes "RESIST10". A
                // key longer than 30 characters whose 31st character is a space is also retried.
                string suffixString = suffixNumber.ToString();
                if (key.Length + suffixString.Length > maxKeyLength)
                {
                    key = key.Substring(0, maxKeyLength - suffixString.Length);
                }

                fullKey = key + suffixString;
                suffixNumber++;
            }

            // A repeated name still reserves a new key in keyList, but the map keeps the key from
            // the name's first call.
            keyList.Add(fullKey, null);
            if (!nameKeyMapList.ContainsKey(name))
            {
                nameKeyMapList.Add(name, new Tuple<string, string>(name, fullKey));
            }
        }

        public string GetKey(string name)
        {
            if (!nameKeyMapList.ContainsKey(name))
            {
                return name;
            }

            return nameKeyMapList[name].Item2;
        }

        /// <summary>
        /// Nothing is written when there are no names. Otherwise the stream holds record 0, the
        /// count, then "LibRef&lt;i&gt;" and "SectionKey&lt;i&gt;" for each pair in sorted name
        /// order, starting at i = 0.
        /// </summary>
        public void Save(ISchDataSerializer serializer, string sectionName, string streamName)
        {
            if (nameKeyMapList.Keys.Count == 0)
            {
                return;
            }

            serializer.StartStream(sectionName, streamName);
            serializer.Export_Instruction(0, "RECORD");
            serializer.Export_LongInt(nameKeyMapList.Keys.Count, "KeyCount");
            int i = 0;

            foreach (string keysKey in nameKeyMapList.Keys)
            {
                Tuple<string, string> key = nameKeyMapList[keysKey];
                string keyIndex = i.ToString();
                serializer.Export_DynamicString(key.Item1, "LibRef" + keyIndex);
                serializer.Export_DynamicString(key.Item2, "SectionKey" + keyIndex);
                i++;
            }

            serializer.EndStream();
        }

        /// <summary>
        /// Both lists are cleared first, so a missing stream leaves them empty. For a name that
        /// appears more than once, only its first pair is kept, and a key already present is not
        /// added again.
        /// </summary>
        public void Load(ISchDataSerializer serializer, string sectionName, string streamName)
        {
            ClearAll();
            if (!serializer.StreamExists(sectionName, streamName))
            {
                return;
            }

            serializer.StartStream(sectionName, streamName);
            byte recordType = byte.MinValue;
            serializer.Import_Instruction(ref recordType, "RECORD");
            int count = 0;
            serializer.Import_LongInt(ref count, "KeyCount");
            for (int i = 0; i < count; i++)
            {
                string name = string.Empty;
                string index = i.ToString();
                serializer.Import_DynamicString(ref name, "LibRef" + index);
                string key = string.Empty;
                serializer.Import_DynamicString(ref key, "SectionKey" + index);

                if (!nameKeyMapList.ContainsKey(name))
                {
                    nameKeyMapList.Add(name, new Tuple<string, string>(name, key));
                    if (!keyList.ContainsKey(key))
                    {
                        keyList.Add(key, null);
                    }
                }
            }

            serializer.EndStream();
        }
    }
}
