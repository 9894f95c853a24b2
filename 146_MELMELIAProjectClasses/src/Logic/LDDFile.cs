/*
 * Holds one LDD project file in memory: a description plus truth tables and logic device types,
 * each grouped by namespace. Parse fills the object through LddParser and records a failure in
 * ParseError instead of throwing, and Write refuses to run while that error is set. Observers
 * given to Attach reach every current device type and the parse error container. They are also
 * kept in m_observers, so AddLogicDeviceType can attach them to device types added later.
 * CheckAllLogicDeviceTypes checks each device type against the truth tables of its own namespace
 * only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Parser;
using MELMELIA.ProjectClasses.Writing;
using MELMELIA.Reflection;

namespace MELMELIA.ProjectClasses.Logic
{
    public class LDDFile : IHasKey, IErrorAndWarningObservable, ICloneable
    {
        public MelmeliaFile File { get; }

        /// <summary>
        /// Derived from File alone, so GetHashCode stays stable while tables and device types
        /// change.
        /// </summary>
        public string Key => PathUtils.Canonicalise(File.ProjectFileName);

        public string Description { get; set; }

        // list of truth tables
        public LDDFileNamespaceCollection<NCTruthTable> TruthTables { get; private set; } = new LDDFileNamespaceCollection<NCTruthTable>();

        // list of logic device types
        public LDDFileNamespaceCollection<LogicDeviceType> LogicDeviceTypes { get; private set; } = new LDDFileNamespaceCollection<LogicDeviceType>();

        // parse error
        public ErrorContainer ParseError { get; } = new ErrorContainer();

        /// <summary>
        /// Observers registered through Attach, replayed onto each device type added afterwards;
        /// Clone gives the copy a fresh, empty list.
        /// </summary>
        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

        public LDDFile(MelmeliaFile file)
        {
            this.File = file ?? throw new ArgumentNullException(nameof(file));

            // Only files already typed as LDD are accepted; the collections start empty until
            // Parse or the Add methods fill them.
            if (file.Type != MelmeliaFileType.Ldd)
            {
                throw new ArgumentException("file.Type is not LDD", nameof(file));
            }
        }

        public bool Parse()
        {
            // Cleared first so that a successful re-parse leaves no stale error behind.
            this.ParseError.Value = null;

            try
            {
                // The parser is built around this object and returns nothing, so Parse has no
                // result to assign here.
                LddParser parser = new LddParser(this);
                parser.Parse();

                return true;
            }
            catch (MELMELIA.Common.ParseException ex)
            {
                // Only ParseException is turned into a stored error; any other exception leaves
                // Parse uncaught.
                this.ParseError.Value = new Error(ex.Location, $"{ex.Message}");
                return false;
            }
        }

        public void CheckAllLogicDeviceTypes()
        {
            foreach (var item in LogicDeviceTypes)
            {
                // AsReadOnly yields an empty view when the namespace has no tables, so a device
                // type in such a namespace is checked against no tables.
                item.Element.CheckAll(TruthTables.AsReadOnly(item.Namespace));
            }
        }

        public void ClearErrors()
        {
            // The error is withdrawn from the observers, but ParseError.Value itself is left as it
            // is.
            if (this.ParseError.Value != null)
            {
                this.m_observers.RemoveError(this.ParseError.Value);
            }

            foreach (var item in LogicDeviceTypes)
            {
                item.Element.ClearAll();
            }
        }

        public void AddTruthTable(LDDFileNamespace ns, NCTruthTable table)
        {
            // An empty key is rejected with ArgumentNullException, the same as a null one.
            if (string.IsNullOrEmpty(table.Key) || ns == null)
            {
                throw new ArgumentNullException();
            }

            // The name is checked before insertion, so a rejected table never enters the
            // collection.
            CheckTruthTableName(table, table.Key);

            this.TruthTables.Add(ns, table);
        }

        private static void CheckTruthTableName(NCTruthTable table, string key)
        {
            // Tables with a BuiltInType skip both name rules. For a user table, any '(' or ')'
            // fails, as does a key equal to the output-format string of any TTBuiltInGateType
            // value.
            if (table.BuiltInType == null)
            {
                if (key.Contains("(") || key.Contains(")"))
                {
                    throw new InvalidTTNameException("Cannot have a truth table containing the character '(' or ')'");
                }

                foreach (MELMELIA.Common.TTBuiltInGateType item in EnumExtensions.GetValues<MELMELIA.Common.TTBuiltInGateType>())
                {
                    if (MELMELIA.Common.OutputFormatAttribute.ToString(item) == key)
                    {
                        throw new InvalidTTNameException("Cannot have a truth table the same as a an underlying built in truth table");
                    }
                }
            }
        }

        public void AddTruthTables(LDDFileNamespace ns, IEnumerable<NCTruthTable> tables)
        {
            // Tables are added one at a time, so if one throws, those before it stay added.
            foreach (NCTruthTable item in tables)
            {
                this.AddTruthTable(ns, item);
            }
        }

        public bool RemoveTruthTable(LDDFileNamespace ns, string key)
        {
            return this.TruthTables.RemoveKey(ns, key);
        }

        public void RenameTruthTable(LDDFileNamespace ns, string oldKey, string newKey)
        {
            // The lookup comes first, so an unknown oldKey throws KeyNotFoundException even when
            // newKey is empty.
            if (this.TruthTables.TryGetValue(ns, oldKey, out NCTruthTable tt))
            {
                if (string.IsNullOrEmpty(newKey))
                {
                    throw new ArgumentNullException(nameof(newKey));
                }

                // The same name rules as AddTruthTable apply, judged by the found table's own
                // BuiltInType.
                CheckTruthTableName(tt, newKey);

                tt.Key = newKey;
                // The key was changed on the element in place, so the namespace collection is
                // asked to refresh its keys afterwards.
                this.TruthTables.RefreshKeys(ns);
            }
            else
            {
                throw new KeyNotFoundException($"no truth table with key {oldKey} found in namespace {ns}");
            }
        }

        public void AddLogicDeviceType(LogicDeviceType devType)
        {
            if (string.IsNullOrEmpty(devType.Key))
            {
                throw new ArgumentNullException();
            }

            // Unlike truth tables, the namespace comes from the device type itself rather than
            // from a parameter.
            this.LogicDeviceTypes.Add(devType.Namespace, devType);
            this.m_observers.AttachAllTo(devType);
        }

        public void AddLogicDeviceTypes(IEnumerable<LogicDeviceType> devTypes)
        {
            foreach (LogicDeviceType item in devTypes)
            {
                this.AddLogicDeviceType(item);
            }
        }

        public bool RemoveLogicDeviceType(LDDFileNamespace ns, string key)
        {
            if (string.IsNullOrEmpty(key) || ns == null)
            {
                throw new ArgumentNullException();
            }

            bool retVal = this.LogicDeviceTypes.TryGetValue(ns, key, out LogicDeviceType devType);
            if (retVal)
            {
                // only do this when we are actually removing it
                devType.ClearAll();
                this.LogicDeviceTypes.RemoveKey(ns, key);
            }

            return retVal;
        }

        public void RenameLogicDeviceType(LDDFileNamespace ns, string oldKey, string newKey)
        {
            if (string.IsNullOrEmpty(oldKey) || string.IsNullOrEmpty(newKey) || ns == null)
            {
                throw new ArgumentNullException();
            }

            if (this.LogicDeviceTypes.TryGetValue(ns, oldKey, out LogicDeviceType devType))
            {
                // Only non-empty keys are required here; the truth table name rules are not
                // applied.
                devType.Key = newKey;
                this.LogicDeviceTypes.RefreshKeys(ns);
            }
            else
            {
                throw new KeyNotFoundException($"no LogicDeviceType with key {oldKey} found");
            }
        }

        public void Write()
        {
            string path = this.File.GetAbsolutePath();
            // Writes into the directory that holds the file's own absolute path.
            this.Write(System.IO.Path.GetDirectoryName(path));
        }

        public void Write(string directory)
        {
            // A file whose parse failed cannot be written; this throws IOException instead of
            // writing.
            if (this.ParseError.Value != null)
            {
                throw new System.IO.IOException($"{this.File.ProjectFileName} is not a valid LDD file");
            }

            LddFileWriter writer = new LddFileWriter(this);
            writer.Write(directory);
        }

        public override bool Equals(object obj)
        {
            // ParseError does not take part in equality, and the two collections are compared as
            // sets, not in order.
            if (!(obj is LDDFile other))
            {
                return false;
            }

            if (!this.File.Equals(other.File))
            {
                return false;
            }

            if (this.Description != other.Description)
            {
                return false;
            }

            if (!this.LogicDeviceTypes.Equals(other.LogicDeviceTypes))
            {
                return false;
            }

            if (!this.TruthTables.Equals(other.TruthTables))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return this.Key.GetHashCode();
        }

        public override string ToString()
        {
            return "{LDDFile: " + (string)this.File + "}";
        }

        public LDDFile Clone()
        {
            // The copy shares the same File and Error objects. Every element of both collections
            // is cloned, and the new instance keeps no observers.
            LDDFile result = new LDDFile(this.File);
            result.Description = this.Description;
            result.LogicDeviceTypes = this.LogicDeviceTypes.Clone();
            result.TruthTables = this.TruthTables.Clone();
            result.ParseError.Value = this.ParseError.Value;

            return result;
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            // The observer reaches existing device types and the parse error now; storing it lets
            // later additions receive it too.
            foreach (var devType in this.LogicDeviceTypes)
            {
                devType.Element.Attach(observer);
            }

            this.ParseError.Attach(observer);

            return m_observers.Add(observer);
        }
    }
}
