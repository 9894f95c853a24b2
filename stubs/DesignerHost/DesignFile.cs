// Stand-in for the design database of the design tools that host the DFT Assistant plug-ins: the design file the
// stand-in tools hold (the format melmeliaDftAssistant.tcl reads for OrCAD Capture, one file for all three tools). One
// "[Reference]" section per placed part (a reference given twice is two sections of one package), with
// "Package=<name>", "Value=<value>", "Pin.<number>=<net>" (empty: unconnected) and any other "Name=Value" line as a
// property. A property the plug-in sets is saved into the file and printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmelia.DesignerHostStandIn
{
    public class DesignFile
    {
        /// <summary>A placed part (one section): its pins (number, net) and properties in file order.</summary>
        public class Part
        {
            public string Reference;
            public string Package;
            public string Value = "";
            public readonly List<KeyValuePair<string, string>> Pins = new List<KeyValuePair<string, string>>();
            public readonly List<KeyValuePair<string, string>> Properties = new List<KeyValuePair<string, string>>();

            public string this[string name] => Properties.Where(p => p.Key == name).Select(p => p.Value).FirstOrDefault();
        }

        /// <summary>Where the tool prints what the plug-in changes or sends it.</summary>
        public TextWriter Output { get; }
        public string Path { get; }
        public string Name => System.IO.Path.GetFileNameWithoutExtension(Path);
        public List<Part> Parts { get; } = new List<Part>();

        /// <summary>The nets that join the parts' pins, in the order the file first names them.</summary>
        public IEnumerable<string> Nets => Parts.SelectMany(p => p.Pins).Select(p => p.Value).Where(n => n != "").Distinct();

        public DesignFile(string path, TextWriter output)
        {
            Path = System.IO.Path.GetFullPath(path);
            Output = output;
            foreach (string raw in File.ReadAllLines(Path))
            {
                string line = raw.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string reference = line.Substring(1, line.Length - 2);
                    Parts.Add(new Part { Reference = reference, Package = reference });
                }
                else if (Parts.Count > 0 && equals > 0)
                {
                    Part part = Parts[Parts.Count - 1];
                    string name = line.Substring(0, equals).Trim(), value = line.Substring(equals + 1).Trim();
                    if (name.StartsWith("Pin."))
                        part.Pins.Add(new KeyValuePair<string, string>(name.Substring(4), value));
                    else if (name == "Package")
                        part.Package = value;
                    else if (name == "Value")
                        part.Value = value;
                    else
                        part.Properties.Add(new KeyValuePair<string, string>(name, value));
                }
            }
        }

        /// <summary>Sets a part's property in every section of its reference, saves the file and prints the change.</summary>
        public bool SetProperty(string reference, string name, string value)
        {
            var sections = Parts.Where(p => p.Reference == reference).ToList();
            if (sections.Count == 0)
                return false;
            foreach (Part part in sections)
            {
                int index = part.Properties.FindIndex(p => p.Key == name);
                if (index < 0)
                    part.Properties.Add(new KeyValuePair<string, string>(name, value));
                else
                    part.Properties[index] = new KeyValuePair<string, string>(name, value);
            }
            Save();
            Print(reference + " " + name + "=" + value);
            return true;
        }

        /// <summary>Prints a change made to the design.</summary>
        public void Print(string change) => Output.WriteLine("[design] " + System.IO.Path.GetFileName(Path) + ": " + change);

        private void Save()
        {
            var lines = new List<string>();
            foreach (Part part in Parts)
            {
                lines.Add("[" + part.Reference + "]");
                if (part.Package != part.Reference)
                    lines.Add("Package=" + part.Package);
                if (part.Value != "")
                    lines.Add("Value=" + part.Value);
                lines.AddRange(part.Properties.Select(p => p.Key + "=" + p.Value));
                lines.AddRange(part.Pins.Select(p => "Pin." + p.Key + "=" + p.Value));
            }
            File.WriteAllLines(Path, lines);
        }
    }
}
