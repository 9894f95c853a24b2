// Stand-in for the CAD host: its options (INI files) and internal options, read from a plain file and the command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using RT_ClientServerInterface;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// A plain INI file: "[Section]" headers and "Name=Value" lines; names compare without case.
    /// Written back on each change when it has a path.
    /// </summary>
    public class IniFile
    {
        private readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public IniFile(string path)
        {
            Path = path;
            if (path == null || !File.Exists(path))
            {
                return;
            }
            var section = string.Empty;
            foreach (var rawLine in File.ReadAllLines(path))
            {
                var line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                var separator = line.IndexOf('=');
                if (separator > 0)
                {
                    Set(section, line.Substring(0, separator).Trim(), line.Substring(separator + 1).Trim(), false);
                }
            }
        }

        public string Path { get; }

        public IEnumerable<string> SectionNames
        {
            get { return sections.Keys; }
        }

        public IEnumerable<KeyValuePair<string, string>> Values(string section)
        {
            Dictionary<string, string> values;
            return sections.TryGetValue(section, out values) ? values.ToList() : new List<KeyValuePair<string, string>>();
        }

        public bool TryGet(string section, string name, out string value)
        {
            value = null;
            Dictionary<string, string> values;
            return sections.TryGetValue(section, out values) && values.TryGetValue(name, out value);
        }

        public void Set(string section, string name, string value, bool save = true)
        {
            Dictionary<string, string> values;
            if (!sections.TryGetValue(section, out values))
            {
                sections[section] = values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
            values[name] = value;
            if (save)
            {
                Save();
            }
        }

        public void EraseSection(string section)
        {
            if (sections.Remove(section))
            {
                Save();
            }
        }

        private void Save()
        {
            if (Path == null)
            {
                return;
            }
            var lines = new List<string>();
            foreach (var section in sections)
            {
                lines.Add("[" + section.Key + "]");
                lines.AddRange(section.Value.Select(v => v.Key + "=" + v.Value));
                lines.Add(string.Empty);
            }
            File.WriteAllLines(Path, lines);
        }
    }

    /// <summary>
    /// Reads one INI file; a server's own options are the sections "Server:Section" of the host
    /// options file.
    /// </summary>
    public class OptionsReader : IOptionsReader
    {
        private readonly IniFile file;
        private readonly string prefix;

        public OptionsReader(IniFile file, string prefix)
        {
            this.file = file;
            this.prefix = prefix;
        }

        public RT_CommonInterfaces.IStrings ReadAllValues(string argComponentName)
        {
            return new DXP.ADStrings(file.Values(prefix + argComponentName).Select(v => v.Key + "=" + v.Value));
        }

        public bool ReadBoolean(string argSection, string argName, bool argDefault)
        {
            string value;
            bool result;
            return file.TryGet(prefix + argSection, argName, out value) && bool.TryParse(value, out result) ? result : argDefault;
        }

        public double ReadDouble(string argSection, string argName, double argDefault)
        {
            string value;
            double result;
            return file.TryGet(prefix + argSection, argName, out value) && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : argDefault;
        }

        public int ReadInteger(string argSection, string argName, int argDefault)
        {
            string value;
            int result;
            return file.TryGet(prefix + argSection, argName, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : argDefault;
        }

        public string ReadString(string argSection, string argName, string argDefault)
        {
            string value;
            return file.TryGet(prefix + argSection, argName, out value) ? value : argDefault;
        }

        public bool ValueExists(string argSection, string argName)
        {
            return file.TryGet(prefix + argSection, argName, out _);
        }
    }

    public class OptionsWriter : IOptionsWriter
    {
        private readonly IniFile file;
        private readonly string prefix;

        public OptionsWriter(IniFile file, string prefix)
        {
            this.file = file;
            this.prefix = prefix;
        }

        public void EraseSection(string argSectionPath)
        {
            file.EraseSection(prefix + argSectionPath);
        }

        public void WriteBoolean(string argSection, string argName, bool argValue)
        {
            file.Set(prefix + argSection, argName, argValue.ToString());
        }

        public void WriteDouble(string argSection, string argName, double argValue)
        {
            file.Set(prefix + argSection, argName, argValue.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteInteger(string argSection, string argName, int argValue)
        {
            file.Set(prefix + argSection, argName, argValue.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteString(string argSection, string argName, string argValue)
        {
            file.Set(prefix + argSection, argName, argValue);
        }
    }

    /// <summary>
    /// Server options live in the host options file; a file name (not starting with '#', the
    /// host's registry form) is an INI file of its own.
    /// </summary>
    public class OptionsManager : IOptionsManager
    {
        private readonly IniFile hostOptions;

        public OptionsManager(IniFile hostOptions)
        {
            this.hostOptions = hostOptions;
        }

        public IOptionsReader GetOptionsReader(string argServerName, string argFileName)
        {
            if (!string.IsNullOrEmpty(argFileName) && !argFileName.StartsWith("#"))
            {
                return GetOptionsReader_FromIniFile(argFileName);
            }
            return new OptionsReader(hostOptions, argServerName + ":");
        }

        /// <summary>Plug-ins name the file with Windows separators (folder\FILE.INI).</summary>
        public IOptionsReader GetOptionsReader_FromIniFile(string argPath)
        {
            return new OptionsReader(new IniFile(argPath.Replace('\\', Path.DirectorySeparatorChar)), string.Empty);
        }

        public IOptionsWriter GetOptionsWriter(string argServerName)
        {
            return new OptionsWriter(hostOptions, argServerName + ":");
        }

        public IOptionsWriter GetOptionsWriter_ForIniFile(string argPath)
        {
            return new OptionsWriter(new IniFile(argPath), string.Empty);
        }
    }

    /// <summary>
    /// The host's internal (advanced) options: section [Internal] of the options file, and
    /// "--option Name=Value" on the command line.
    /// </summary>
    public class InternalOptions : IInternalOptions
    {
        public const string Section = "Internal";
        private readonly IniFile hostOptions;

        public InternalOptions(IniFile hostOptions)
        {
            this.hostOptions = hostOptions;
        }

        public bool OptionExists(string argName)
        {
            return hostOptions.TryGet(Section, argName, out _);
        }

        public bool ReadBoolean(string argName)
        {
            string value;
            bool result;
            return hostOptions.TryGet(Section, argName, out value) && bool.TryParse(value, out result) && result;
        }

        public int ReadInteger(string argName)
        {
            string value;
            int result;
            return hostOptions.TryGet(Section, argName, out value) && int.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// A plug-in declares an option with its default; a value already set is kept.
        /// </summary>
        public void RegisterBoolean(string argName, bool argDefault, string argDescription)
        {
            if (!OptionExists(argName))
            {
                hostOptions.Set(Section, argName, argDefault.ToString(), false);
            }
        }
    }
}
