/*
 * Reads an INI-style text file into named sections. It then takes a fixed set of model fields from
 * the "Implementation" section and an ordered list of name/value parameters from the sections
 * "Parameter0", "Parameter1" and so on. ImportFromIniFile drives the sequence: Clear, then
 * ParseIniFile fills the sections dictionary, and only after that do ReadImplementationSection and
 * ReadParameterSections read from it, so the readers find nothing unless parsing ran first. The
 * sections dictionary is scratch state used only during import. The Parameters list is shared with
 * subclasses, which reach it through GetParameterByName and CreateOrUpdateParameter, and callers
 * may also add, look up and delete entries directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SimModel.DataModels.ImplementationFiles
{
    /// <summary>
    /// Model object of an ini file which can hold various sections. I made this basically to read implementations
    /// files which are made when an implementation is installed into a project.
    /// </summary>
    public class ImplementationFile
    {
        /// <summary>
        /// Raw lines keyed by section name with the brackets stripped. The default comparer is
        /// case-sensitive, so a header "[implementation]" is not found by the readers below.
        /// </summary>
        private Dictionary<string, List<string>> sections;
        /// <summary>
        /// Ordered, and it may hold several entries with the same name; lookups by name return the
        /// earliest one.
        /// </summary>
        protected readonly List<ImplementationParameter> Parameters;

        public string Description { get; set; } = string.Empty;
        public string ModelName { get; set; } = string.Empty;
        public string ModelType { get; set; } = string.Empty;
        public string ModelFilename { get; set; } = string.Empty;
        public string ReleaseVaultGuid { get; set; } = string.Empty;
        public string ReleaseItemGuid { get; set; } = string.Empty;
        public string ItemRevisionGuid { get; set; } = string.Empty;

        public ImplementationFile()
        {
            sections = new Dictionary<string, List<string>>();
            Parameters = new List<ImplementationParameter>();
        }

        public int ParameterCount { get { return Parameters.Count; } }

        public ImplementationParameter GetParameterByIndex(int index)
        {
            // Plain list indexing, so an index outside 0..ParameterCount-1 throws rather than
            // returning null.
            return Parameters[index];
        }

        public ImplementationParameter GetParameterByName(string name)
        {
            // Matches names without regard to case and returns null when no parameter has the
            // name.
            return Parameters.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public void Clear()
        {
            Description = string.Empty;
            ModelName = string.Empty;
            ModelType = string.Empty;
            ModelFilename = string.Empty;
            ReleaseVaultGuid = string.Empty;
            ReleaseItemGuid = string.Empty;
            ItemRevisionGuid = string.Empty;

            sections.Clear();

            ClearParameters();
        }

        public void ClearParameters()
        {
            Parameters.Clear();
        }

        public ImplementationParameter AddParameter(string name, string value)
        {
            // There is no duplicate check: adding "Gain" twice leaves two entries, and
            // GetParameterByName keeps returning the first one.
            var parameter = new ImplementationParameter(name, value);
            Parameters.Add(parameter);
            return parameter;
        }

        public void DeleteParameter(int index)
        {
            // Indexes out of range are ignored without any error.
            if (index >= 0 && index < Parameters.Count)
            {
                Parameters.RemoveAt(index);
            }
        }

        public void DeleteParameter(ImplementationParameter parameter)
        {
            // ImplementationParameter does not override Equals, so this only matches the very same
            // instance, not another one with equal name and value.
            if (Parameters.Contains(parameter))
            {
                Parameters.Remove(parameter);
            }
        }

        public bool ImportFromIniFile(string filePath)
        {
            // Clearing first means a failed import leaves the object empty rather than holding
            // data from an earlier file.
            Clear();

            if (!ParseIniFile(filePath))
            {
                return false;
            }

            ReadImplementationSection();
            ReadParameterSections();

            // A file that parses but has no ModelName entry reports failure, even though its other
            // fields and parameters stay loaded.
            return !string.IsNullOrEmpty(ModelName);
        }

        private bool ParseIniFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return false;
            }

            string[] lines = File.ReadAllLines(filePath);
            string currentSection = null;

            foreach (string line in lines)
            {
                string sectionName;
                if (IsSection(line, out sectionName))
                {
                    // A repeated header appends its lines to the existing list instead of starting
                    // a new one.
                    if (!sections.ContainsKey(sectionName))
                    {
                        sections.Add(sectionName, new List<string>());
                    }
                    currentSection = sectionName;
                }
                else if (string.IsNullOrEmpty(line))
                {
                    // A truly empty line closes the section, and lines after it are dropped until
                    // the next header. A line holding only spaces is not empty and is kept as
                    // content.
                    currentSection = null;
                }
                else if (!string.IsNullOrEmpty(currentSection))
                {
                    // Lines before the first header are discarded here. So are lines under "[]",
                    // whose section name is empty.
                    sections[currentSection].Add(line);
                }
            }

            return true;
        }

        private bool IsSection(string line, out string sectionName)
        {
            // There is no trimming: "[Parameter0]" yields "Parameter0", but " [Parameter0]" or
            // "[Parameter0] " is treated as an ordinary content line.
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                sectionName = line.Substring(1, line.Length - 2);
                return true;
            }

            sectionName = string.Empty;
            return false;
        }

        private void ReadImplementationSection()
        {
            string section = "Implementation";

            if (!sections.ContainsKey(section))
            {
                return;
            }

            foreach (string line in sections[section])
            {
                string name, value;
                if (ParseLine(line, out name, out value))
                {
                    // Names are compared without regard to case but are not trimmed, so "ModelName
                    // = x" gives the name "ModelName " and matches nothing. If a key repeats, the
                    // last value wins.
                    if (string.Equals(name, "Description", StringComparison.OrdinalIgnoreCase))
                    {
                        Description = value;
                    }
                    if (string.Equals(name, "ModelName", StringComparison.OrdinalIgnoreCase))
                    {
                        ModelName = value;
                    }
                    if (string.Equals(name, "ModelType", StringComparison.OrdinalIgnoreCase))
                    {
                        ModelType = value;
                    }
                    if (string.Equals(name, "ModelFilename", StringComparison.OrdinalIgnoreCase))
                    {
                        ModelFilename = value;
                    }
                    if (string.Equals(name, "ReleaseVaultGUID", StringComparison.OrdinalIgnoreCase))
                    {
                        ReleaseVaultGuid = value;
                    }
                    if (string.Equals(name, "ReleaseItemGUID", StringComparison.OrdinalIgnoreCase))
                    {
                        ReleaseItemGuid = value;
                    }
                    if (string.Equals(name, "ItemRevisionGUID", StringComparison.OrdinalIgnoreCase))
                    {
                        ItemRevisionGuid = value;
                    }
                }
            }
        }

        private void ReadParameterSections()
        {
            int index = 0;

            while (true)
            {
                // Sections are read as Parameter0, Parameter1 and so on, and the loop stops at the
                // first missing number. With Parameter0, Parameter1 and Parameter3 present, only
                // two sections are read.
                string section = string.Format("Parameter{0}", index);

                if (!sections.ContainsKey(section))
                {
                    break;
                }

                List<string> lines = sections[section];

                // Only the first two lines matter, and they must be Name then Value in that order.
                // Sections with fewer lines, a blank name or another order are skipped, and the
                // index still advances.
                if (lines.Count >= 2)
                {
                    string line1 = lines[0];

                    string name, value;
                    if (ParseLine(line1, out name, out value))
                    {
                        if (string.Equals(name, "Name", StringComparison.OrdinalIgnoreCase))
                        {
                            if (!string.IsNullOrEmpty(value))
                            {
                                string line2 = lines[1];

                                string name2, value2;
                                // The result is ignored: a line without '=' leaves name2 empty,
                                // which fails the check below.
                                ParseLine(line2, out name2, out value2);

                                if (string.Equals(name2, "Value", StringComparison.OrdinalIgnoreCase))
                                {
                                    AddParameter(value, value2);
                                }
                            }
                        }
                    }
                }

                index++;
            }
        }

        private bool ParseLine(string line, out string name, out string value)
        {
            name = string.Empty;
            value = string.Empty;

            if (string.IsNullOrEmpty(line))
            {
                return false;
            }

            // Splits at the first '=', so "Value=a=b" gives the name "Value" and the value "a=b";
            // neither part is trimmed.
            int index = line.IndexOf('=');

            if (index == -1)
            {
                return false;
            }

            name = line.Substring(0, index);
            value = line.Substring(index + 1);
            return true;
        }

        protected virtual ImplementationFile CreateNewImplementationFile()
        {
            return new ImplementationFile();
        }

        protected virtual void CreateOrUpdateParameter(string name, string value)
        {
            // Updates the first match (ignoring case) in place, otherwise appends. Unlike
            // AddParameter, this does not create a second entry for a name already present.
            ImplementationParameter parameter = GetParameterByName(name);

            if (parameter == null)
            {
                Parameters.Add(new ImplementationParameter(name, value));
            }
            else
            {
                parameter.Value = value;
            }
        }
    }
}
