using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using MELMELIA.Odb.Archive;

namespace MELMELIA.Odb
{
    /// <summary>
    /// One STEP or LAYER block of the matrix file: its KEY=value lines in file order.
    /// </summary>
    internal class OdbMatrixObject
    {
        private readonly List<(string Key, string Value)> m_values;

        public OdbMatrixObject(IEnumerable<(string Key, string Value)> values)
        {
            m_values = values.ToList();
        }

        public IReadOnlyList<(string Key, string Value)> Values => m_values;

        public string this[string key] => m_values.FirstOrDefault(v => v.Key == key).Value;
    }

    /// <summary>
    /// The job matrix: its steps (columns) and layers (rows). Image layers can be added and
    /// removed and the matrix written back.
    /// </summary>
    internal class OdbMatrix
    {
        private const string StepBlock = "STEP";
        private const string LayerBlock = "LAYER";

        private readonly IArchive m_archive;
        private readonly List<(string Block, OdbMatrixObject Object)> m_objects;
        private readonly List<LayerDefinition> m_layers;

        public OdbMatrix(IArchive archive, IEnumerable<(string Block, OdbMatrixObject Object)> objects, IEnumerable<Step> steps, IEnumerable<LayerDefinition> layers)
        {
            m_archive = archive;
            m_objects = objects.ToList();
            Steps = steps.ToList();
            m_layers = layers.ToList();
        }

        public IEnumerable<Step> Steps { get; }

        public IEnumerable<LayerDefinition> Layers => m_layers;

        public LayerDefinition CreateImageLayer(string name)
        {
            uint row = m_layers.Count == 0 ? 1 : m_layers.Max(l => l.Row) + 1;
            var definition = new LayerDefinition(row, name, LayerContext.Misc, LayerType.Document);
            m_layers.Add(definition);
            m_objects.Add((LayerBlock, definition.ToMatrixObject()));
            return definition;
        }

        /// <summary>
        /// True when an image layer of that name was in the matrix and has been dropped.
        /// </summary>
        public bool RemoveImageLayer(string name)
        {
            var definition = m_layers.FirstOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase)
                && l.Context == LayerContext.Misc && l.Type == LayerType.Document);
            if (definition == null)
            {
                return false;
            }

            m_layers.Remove(definition);
            m_objects.RemoveAll(o => o.Block == LayerBlock && string.Equals(o.Object["NAME"], definition.Name, StringComparison.OrdinalIgnoreCase));
            return true;
        }

        public void Write()
        {
            m_archive.WriteFile(Structure.MatrixFile, writer =>
            {
                foreach (var (block, obj) in m_objects)
                {
                    writer.WriteLine(block + " {");
                    foreach (var (key, value) in obj.Values)
                    {
                        writer.WriteLine($"    {key}={value}");
                    }
                    writer.WriteLine("}");
                    writer.WriteLine();
                }
            });
        }
    }

    internal class MatrixParser
    {
        private readonly StructuredTextParser m_parser;
        private readonly string m_filename;
        private readonly IArchive m_archive;
        private readonly Units m_units;
        private readonly bool m_netlistOnly;
        private readonly List<(string Block, OdbMatrixObject Object)> m_objects = new List<(string, OdbMatrixObject)>();
        private string m_block;
        private List<(string Key, string Value)> m_values;

        public MatrixParser(FileContents data, string filename, IArchive archive, Units units, bool netlistOnly)
        {
            m_filename = filename;
            m_archive = archive;
            m_units = units;
            m_netlistOnly = netlistOnly;
            m_parser = new StructuredTextParser(data, filename)
            {
                OnStartBlock = StartBlock,
                OnNextExpression = NextExpression,
                OnEndBlock = EndBlock,
            };
        }

        public OdbMatrix Parse()
        {
            m_parser.Parse();

            var steps = new List<Step>();
            var layers = new List<LayerDefinition>();
            foreach (var (block, obj) in m_objects)
            {
                if (block == "STEP")
                {
                    steps.Add(new Step(m_archive, ParseUInt(obj, "COL"), Required(obj, "NAME"), m_units, m_netlistOnly));
                }
                else
                {
                    layers.Add(new LayerDefinition(
                        ParseUInt(obj, "ROW"),
                        Required(obj, "NAME"),
                        LayerContextExtensions.Parse(obj["CONTEXT"]),
                        LayerTypeExtensions.Parse(obj["TYPE"]),
                        LayerSubTypeExtensions.Parse(obj["ADD_TYPE"] ?? ""),
                        obj["POLARITY"] == null ? Polarity.Positive : PolarityExtensions.Parse(obj["POLARITY"]),
                        ColourExtensions.ParseColour(obj["COLOR"])));
                }
            }

            return new OdbMatrix(m_archive, m_objects, steps.OrderBy(s => s.Column), layers.OrderBy(l => l.Row));
        }

        private bool StartBlock(string name)
        {
            if (name != "STEP" && name != "LAYER")
            {
                return false;
            }
            m_block = name;
            m_values = new List<(string, string)>();
            return true;
        }

        private void NextExpression(string variable)
        {
            m_values?.Add((variable.Trim(), m_parser.CurrentValue));
        }

        private void EndBlock()
        {
            if (m_values != null)
            {
                m_objects.Add((m_block, new OdbMatrixObject(m_values)));
            }
            m_values = null;
        }

        private string Required(OdbMatrixObject obj, string key)
        {
            string value = obj[key];
            if (string.IsNullOrEmpty(value))
            {
                throw new OdbException(new Common.FileLocation(m_filename), $"Matrix entry without {key}");
            }
            return value;
        }

        private uint ParseUInt(OdbMatrixObject obj, string key)
        {
            return StructuredTextParser.TryParseUInt(Required(obj, key))
                ?? throw new OdbException(new Common.FileLocation(m_filename), $"Invalid {key} value: '{obj[key]}'");
        }
    }

    internal static class ColourExtensions
    {
        /// <summary>
        /// Matrix colours are three two-digit percentages of red, green and blue; "0" or nothing
        /// means no colour.
        /// </summary>
        public static Color? ParseColour(string value)
        {
            if (string.IsNullOrEmpty(value) || value == "0" || value.Length != 6
                || !int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out _))
            {
                return null;
            }
            int Part(int i) => int.Parse(value.Substring(i * 2, 2), CultureInfo.InvariantCulture) * 255 / 99;
            return Color.FromArgb(Part(0), Part(1), Part(2));
        }

        public static string ToOutputString(this Color colour)
        {
            int Part(int c) => c * 99 / 255;
            return $"{Part(colour.R):00}{Part(colour.G):00}{Part(colour.B):00}";
        }
    }

    /// <summary>
    /// Reads misc/info: the job's name, ODB++ version, source, dates and units.
    /// </summary>
    internal class MiscInfoParser : IWarningsSource
    {
        private readonly StructuredTextParser m_parser;
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly System.Reactive.Subjects.ReplaySubject<Errors.Warning> m_warnings = new System.Reactive.Subjects.ReplaySubject<Errors.Warning>();

        public MiscInfoParser(FileContents data, string filename)
        {
            m_parser = new StructuredTextParser(data, filename)
            {
                OnNextExpression = v => m_values[v.Trim()] = m_parser.CurrentValue,
            };
        }

        public IObservable<Errors.Warning> Warnings => m_warnings;

        public ProductModelInfo Parse()
        {
            m_parser.Parse();

            string Get(string key) => m_values.TryGetValue(key, out string v) ? v : null;

            Version version = null;
            string major = Get("ODB_VERSION_MAJOR"), minor = Get("ODB_VERSION_MINOR");
            if (major != null && int.TryParse(major, out int ma))
            {
                version = new Version(ma, int.TryParse(minor, out int mi) ? mi : 0);
            }

            Units? units = null;
            switch (Get("UNITS"))
            {
                case null: break;
                case "MM": units = Units.Metric; break;
                case "INCH": units = Units.Inch; break;
                default: Warn($"Invalid UNITS value: '{Get("UNITS")}'"); break;
            }

            return new ProductModelInfo(
                Get("JOB_NAME"),
                version,
                Get("ODB_SOURCE"),
                ParseDate(Get("CREATION_DATE")),
                ParseDate(Get("SAVE_DATE")),
                Get("SAVE_APP"),
                Get("SAVE_USER"),
                units,
                StructuredTextParser.TryParseUInt(Get("MAX_UID") ?? ""));
        }

        /// <summary>
        /// Dates are written yyyymmdd.hhmmss.
        /// </summary>
        private DateTime? ParseDate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            if (DateTime.TryParseExact(value, "yyyyMMdd.HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                return date;
            }
            Warn($"Invalid date in misc info: '{value}'");
            return null;
        }

        private void Warn(string message)
        {
            m_warnings.OnNext(Errors.Warning.FromString(message));
        }
    }
}
