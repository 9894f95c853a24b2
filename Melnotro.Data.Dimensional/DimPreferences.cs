using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Melnotro.Data.Dimensional.Collections;

namespace Melnotro.Data.Dimensional
{
    /// <summary>
    /// How values of one dimension are shown: a fixed unit or automatic unit selection, precisions
    /// per unit system, and a format ("ND" omits the designator).
    /// </summary>
    public interface IDimUnitPreferences
    {
        Dimension Dimension { get; }
        DimUnitId? DimUnitId { get; }
        bool AutoUnitSelection { get; }
        UnitSystem? System { get; }
        string Format { get; }
        IReadOnlyDictionary<UnitSystem, DimUnitAutoPrecision> AutoPrecisions { get; }
        IReadOnlyCollection<DimValue> DisplayPrecisions { get; }
    }

    /// <summary>
    /// How values are shown: the unit system, the profile and the preferences per dimension.
    /// </summary>
    public interface IDimPreferences
    {
        UnitSystem? System { get; }
        DimProfile Profile { get; }
        bool AutoUnitSelection { get; }
        DimUnitAutoPrecision AutoPrecision { get; }
        IDimUnitPreferences GetUnitPreferences(Dimension dimension);
    }

    /// <summary>
    /// Automatic precision: a number of decimal or significant digits, with exceptions per unit.
    /// </summary>
    [Serializable]
    public class DimUnitAutoPrecision
    {
        public const int DefaultDigits = 6;

        public DimUnitAutoPrecision()
            : this(DimUnitAutoPrecisionType.DimUnitAutoPrecisionTypeSignificant, DefaultDigits)
        {
        }

        public DimUnitAutoPrecision(DimUnitAutoPrecisionType type, int digits)
        {
            Type = type;
            Digits = digits;
        }

        public DimUnitAutoPrecision(DimUnitAutoPrecision other)
            : this(other.Type, other.Digits)
        {
            foreach (var pair in other.UnitsAutoPrecisionMap)
                UnitsAutoPrecisionMap.Add(pair.Key, pair.Value);
        }

        public DimUnitAutoPrecisionType Type { get; set; }
        public int Digits { get; set; }

        /// <summary>Digits for particular units, instead of <see cref="Digits"/>.</summary>
        public Dictionary<DimUnitId, int> UnitsAutoPrecisionMap { get; } = new Dictionary<DimUnitId, int>();

        /// <summary>Rounds a value given in the unit.</summary>
        public double Round(double value, DimUnitId unit)
        {
            int digits = UnitsAutoPrecisionMap.TryGetValue(unit, out var d) ? d : Digits;
            if (double.IsNaN(value) || double.IsInfinity(value) || value == 0)
                return value;
            if (Type == DimUnitAutoPrecisionType.Digits)
                return Math.Round(value, Math.Max(0, Math.Min(15, digits)));
            int magnitude = (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1;
            int decimals = digits - magnitude;
            if (decimals >= 0)
                return Math.Round(value, Math.Min(15, decimals));
            double scale = Math.Pow(10, -decimals);
            return Math.Round(value / scale) * scale;
        }
    }

    [Serializable]
    public class DimUnitPreferences : IDimUnitPreferences, IXmlSerializable
    {
        private readonly KeyedItemCollection<UnitSystem, DimValue> displayPrecisions =
            new KeyedItemCollection<UnitSystem, DimValue>(v => v.DimUnit.System);

        /// <summary>For XML reading only.</summary>
        protected DimUnitPreferences()
        {
        }

        public DimUnitPreferences(Dimension dimension)
            : this(dimension, true, null)
        {
        }

        public DimUnitPreferences(Dimension dimension, bool autoUnitSelection, DimUnitId? dimUnitId, UnitSystem? system = null)
        {
            Dimension = dimension;
            AutoUnitSelection = autoUnitSelection;
            DimUnitId = dimUnitId;
            System = system;
        }

        /// <summary>Preferences that show values of the unit's dimension in that unit.</summary>
        public DimUnitPreferences(DimUnitId dimUnitId, UnitSystem? system)
            : this(dimUnitId.Dimension, false, dimUnitId, system)
        {
        }

        public DimUnitPreferences(IDimUnitPreferences other)
            : this(other.Dimension, other.AutoUnitSelection, other.DimUnitId, other.System)
        {
            Format = other.Format;
            foreach (var pair in other.AutoPrecisions)
                AutoPrecisions[pair.Key] = new DimUnitAutoPrecision(pair.Value);
            foreach (var precision in other.DisplayPrecisions)
                displayPrecisions.AddOrReplace(precision);
        }

        public Dimension Dimension { get; private set; }
        public DimUnitId? DimUnitId { get; set; }
        public bool AutoUnitSelection { get; set; }
        public UnitSystem? System { get; set; }
        public string Format { get; set; }

        /// <summary>Automatic precision per unit system, used where no display precision is set.</summary>
        public Dictionary<UnitSystem, DimUnitAutoPrecision> AutoPrecisions { get; } = new Dictionary<UnitSystem, DimUnitAutoPrecision>();

        /// <summary>Display precisions (the smallest step shown), one per unit system.</summary>
        public KeyedItemCollection<UnitSystem, DimValue> DisplayPrecisions => displayPrecisions;

        public bool OmitDesignator => string.Equals(Format, "ND", StringComparison.OrdinalIgnoreCase);

        IReadOnlyDictionary<UnitSystem, DimUnitAutoPrecision> IDimUnitPreferences.AutoPrecisions => AutoPrecisions;
        IReadOnlyCollection<DimValue> IDimUnitPreferences.DisplayPrecisions => displayPrecisions;

        XmlSchema IXmlSerializable.GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            Dimension = (Dimension)Enum.Parse(typeof(Dimension), reader.GetAttribute("dimension"));
            AutoUnitSelection = XmlConvert.ToBoolean(reader.GetAttribute("auto") ?? "false");
            var unit = reader.GetAttribute("unit");
            DimUnitId = unit == null ? null : new DimUnitId(Dimension, XmlConvert.ToInt32(unit));
            var system = reader.GetAttribute("system");
            System = system == null ? null : (UnitSystem)Enum.Parse(typeof(UnitSystem), system);
            Format = reader.GetAttribute("format");
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    reader.Read();
                    continue;
                }
                var sys = (UnitSystem)Enum.Parse(typeof(UnitSystem), reader.GetAttribute("system"));
                if (reader.LocalName == "AutoPrecision")
                {
                    var precision = new DimUnitAutoPrecision(
                        (DimUnitAutoPrecisionType)Enum.Parse(typeof(DimUnitAutoPrecisionType), reader.GetAttribute("type")),
                        XmlConvert.ToInt32(reader.GetAttribute("digits")));
                    AutoPrecisions[sys] = precision;
                }
                else if (reader.LocalName == "DisplayPrecision")
                {
                    displayPrecisions.AddOrReplace(DimValue.Parse(reader.GetAttribute("value"), Dimension));
                }
                reader.Skip();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("dimension", Dimension.ToString());
            writer.WriteAttributeString("auto", XmlConvert.ToString(AutoUnitSelection));
            if (DimUnitId.HasValue)
                writer.WriteAttributeString("unit", XmlConvert.ToString(DimUnitId.Value.UnitId));
            if (System.HasValue)
                writer.WriteAttributeString("system", System.Value.ToString());
            if (Format != null)
                writer.WriteAttributeString("format", Format);
            foreach (var pair in AutoPrecisions)
            {
                writer.WriteStartElement("AutoPrecision");
                writer.WriteAttributeString("system", pair.Key.ToString());
                writer.WriteAttributeString("type", pair.Value.Type.ToString());
                writer.WriteAttributeString("digits", XmlConvert.ToString(pair.Value.Digits));
                writer.WriteEndElement();
            }
            foreach (var precision in displayPrecisions)
            {
                writer.WriteStartElement("DisplayPrecision");
                writer.WriteAttributeString("system", precision.DimUnit.System.ToString());
                writer.WriteAttributeString("value", precision.ToInvariantAsIsString());
                writer.WriteEndElement();
            }
        }
    }

    [Serializable]
    public class DimPreferences : IDimPreferences
    {
        [ThreadStatic] private static IDimPreferences current;

        public DimPreferences()
        {
        }

        public DimPreferences(IDimPreferences other)
        {
            if (other == null)
                return;
            System = other.System;
            Profile = other.Profile;
            AutoUnitSelection = other.AutoUnitSelection;
            AutoPrecision = other.AutoPrecision == null ? null : new DimUnitAutoPrecision(other.AutoPrecision);
            if (other is DimPreferences preferences)
            {
                foreach (var unitPreferences in preferences.UnitPreferences)
                    UnitPreferences.Add(new DimUnitPreferences(unitPreferences));
            }
        }

        /// <summary>
        /// The preferences used where none are given; as-is units with automatic precision unless set.
        /// </summary>
        public static IDimPreferences Current
        {
            get => current ?? (current = CreateAsIsUnitAutoPrecisionPreferences());
            set => current = value;
        }

        public UnitSystem? System { get; set; }
        public DimProfile Profile { get; set; }

        /// <summary>Whether a unit is chosen for the magnitude where the dimension has no preferences.</summary>
        public bool AutoUnitSelection { get; set; }

        /// <summary>Precision where the dimension has none; null shows values in full.</summary>
        public DimUnitAutoPrecision AutoPrecision { get; set; }

        public KeyedItemCollection<Dimension, DimUnitPreferences> UnitPreferences { get; } =
            new KeyedItemCollection<Dimension, DimUnitPreferences>(p => p.Dimension);

        public IDimUnitPreferences GetUnitPreferences(Dimension dimension) => UnitPreferences.Dictionary.TryGetValue(dimension, out var p) ? p : null;

        /// <summary>Values keep their own unit and are shown in full.</summary>
        public static DimPreferences CreateAsIsUnitPreferences(DimProfile? profile = null) =>
            new DimPreferences { Profile = profile ?? DimProfile.Physical };

        /// <summary>A unit is chosen for the magnitude of each value.</summary>
        public static DimPreferences CreateAutoUnitPreferences(UnitSystem? system = null, DimProfile? profile = null) =>
            new DimPreferences { System = system, AutoUnitSelection = true, AutoPrecision = new DimUnitAutoPrecision(), Profile = profile ?? DimProfile.Physical };

        /// <summary>Values keep their own unit and are rounded by automatic precision.</summary>
        public static DimPreferences CreateAsIsUnitAutoPrecisionPreferences(UnitSystem? system = null, DimProfile? profile = null)
        {
            var preferences = new DimPreferences { System = system, AutoPrecision = new DimUnitAutoPrecision() };
            if (profile != null)
                preferences.Profile = profile.Value;
            return preferences;
        }
    }
}
