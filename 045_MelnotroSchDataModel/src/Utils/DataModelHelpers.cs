using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Utils;

namespace Melnotro.Sch.DataModel
{
    /// <summary>
    /// Record instructions of the schematic file formats (the byte written before each record).
    /// </summary>
    public enum SchDataInstruction : byte
    {
        Record = 0,
        Parameter = RtSchematicExt.BinaryFileCodeParameter,
        EmbeddedData = RtSchematicExt.BinaryFileCodeEmbeddedStream,
        BinaryCodeEx = RtSchematicExt.BinaryFileCodeExtraObjectIndex,
        NoInstruction = RtSchematicExt.BinaryFileCodeEndInstruction,
    }

    /// <summary>
    /// Object sets and names the data model uses throughout.
    /// </summary>
    public static class SchDataConsts
    {
        public const string ModelTypeStringSIM = "SIM";
        public const string ParameterNameDefaultNet = "DefaultNet";
        public const string ParameterNameHiddenNetName = "HiddenNetName";
        public const string ParameterNamePinUniqueId = "PinUniqueId";
        public const string ParameterNamePinSelectionMemory = "PinSelectionMemory";

        /// <summary>
        /// Every kind placed on a sheet or inside a component, i.e. every kind with a location.
        /// </summary>
        public static readonly TObjectId[] SpatialObjectObjectIdSet =
        {
            TObjectId.eComponent, TObjectId.ePin, TObjectId.ePort, TObjectId.ePower, TObjectId.eCrossSheetConnector,
            TObjectId.eNetLabel, TObjectId.eLabel, TObjectId.eHyperlink, TObjectId.eParameter, TObjectId.eDesignator,
            TObjectId.eParameterSet, TObjectId.eProbe, TObjectId.eWire, TObjectId.eBus, TObjectId.eSignalHarness,
            TObjectId.eBusEntry, TObjectId.eConnectionLine, TObjectId.eLine, TObjectId.ePolyline, TObjectId.ePolygon,
            TObjectId.eBezier, TObjectId.eArc, TObjectId.eEllipticalArc, TObjectId.ePie, TObjectId.eEllipse,
            TObjectId.eRectangle, TObjectId.eRoundRectangle, TObjectId.eImage, TObjectId.eTextFrame, TObjectId.eNote,
            TObjectId.eRichTextDocument, TObjectId.eRTFLink, TObjectId.eCompileMask, TObjectId.eBlanket,
            TObjectId.eJunction, TObjectId.eNoERC, TObjectId.eError, TObjectId.eSymbol, TObjectId.eSheetSymbol,
            TObjectId.eSheetEntry, TObjectId.eSheetName, TObjectId.eSheetFileName, TObjectId.eHarnessConnector,
            TObjectId.eHarnessEntry, TObjectId.eHarnessType, TObjectId.eSheetTemplate, TObjectId.eCommentThread,
            TObjectId.eCommentThreadNote,
        };

        /// <summary>
        /// Kinds inside a component that stay accessible whichever part or display mode is current.
        /// </summary>
        public static readonly TObjectId[] ComponentAlwaysAccessibleObjectIdSet =
        {
            TObjectId.eParameter, TObjectId.eDesignator, TObjectId.eImplementationList, TObjectId.eImplementation,
        };

        /// <summary>
        /// Kinds saved to the additional object list instead of the base list (none in this format
        /// version).
        /// </summary>
        public static readonly HashSet<TObjectId> AdditionalObjectObjectIdSet = new HashSet<TObjectId>();

        public static TObjectSet SpatialObjectSet => new TObjectSet(SpatialObjectObjectIdSet);
        public static TObjectSet ComponentObjectSet => new TObjectSet(TObjectId.eComponent);
        public static TObjectSet PinObjectSet => new TObjectSet(TObjectId.ePin);
        public static TObjectSet WireObjectSet => new TObjectSet(TObjectId.eWire);
        public static TObjectSet ParameterObjectSet => new TObjectSet(TObjectId.eParameter, TObjectId.eDesignator);
        public static TObjectSet ImplementationObjectSet => new TObjectSet(TObjectId.eImplementation);
        public static TObjectSet MapDefinerObjectSet => new TObjectSet(TObjectId.eMapDefiner);

        public static readonly TConnectionCode[] ConnectionCodeSet = Enum.GetValues(typeof(TConnectionCode)).Cast<TConnectionCode>().Distinct().ToArray();
    }

    /// <summary>
    /// Helpers of the data model: unit systems, unique ids and handles, record codes and file
    /// coordinates.
    /// </summary>
    public static class SchDataUtils
    {
        /// <summary>
        /// File formats before DXP 2004 SP2 stored coordinates in whole 10-mil units; later ones
        /// add the remainder in internal units (100000 per 10 mils) as a fraction.
        /// </summary>
        private const int CoordWholeUnit = 100000;

        private const string UniqueIdLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const int UniqueIdLength = 8;
        private const char HandleSeparator = '\\';

        private static readonly Random Random = new Random();
        private static readonly ConcurrentDictionary<TObjectId, bool> HandledObjectIds = new ConcurrentDictionary<TObjectId, bool>();

        public static TUnitSystem GetUnitSystem(this ISchDataDocument document)
        {
            return document == null ? TUnitSystem.eImperial : document.GetDisplayUnit().GetUnitSystem();
        }

        /// <summary>
        /// Display units other than the known ones fall back to mils.
        /// </summary>
        public static TUnit ConstraintUnit(TUnit unit)
        {
            switch (unit)
            {
                case TUnit.eMil:
                case TUnit.eMM:
                case TUnit.eIN:
                case TUnit.eCM:
                case TUnit.eDXP:
                case TUnit.eM:
                    return unit;
                default:
                    return TUnit.eMil;
            }
        }

        public static int GetBinaryCodeByObjectId(TObjectId objectId) => RtSchematicExt.GetBinCodeForObjectId(objectId);

        public static int GetBinaryCodeForObject(ISchDataObject obj) => GetBinaryCodeByObjectId(obj.GetObjectID());

        /// <summary>
        /// Eight random capital letters, e.g. "KQWTZABC".
        /// </summary>
        public static string GenerateNewUniqueId()
        {
            var builder = new StringBuilder(UniqueIdLength);
            lock (Random)
            {
                for (int i = 0; i < UniqueIdLength; i++)
                {
                    builder.Append(UniqueIdLetters[Random.Next(UniqueIdLetters.Length)]);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// A document-qualified handle: "documentId\objectId".
        /// </summary>
        public static string EncodeHandle(string documentUniqueId, string uniqueId) => documentUniqueId + HandleSeparator + uniqueId;

        /// <summary>
        /// An id that already carries its document qualifier is global and not registered per
        /// document.
        /// </summary>
        public static bool IsGlobalHandle(string uniqueId) => !string.IsNullOrEmpty(uniqueId) && uniqueId.IndexOf(HandleSeparator) >= 0;

        /// <summary>
        /// Kinds whose data objects carry a document handle.
        /// </summary>
        public static bool IsHandledObjectId(TObjectId objectId)
        {
            return HandledObjectIds.GetOrAdd(objectId, id => SchDataModel.Instance.CreateDataModelObject(null, id)?.HandleNeeded() ?? false);
        }

        public static int GetRotationBy90Angle(TRotationBy90 rotation) => ((int)rotation % 4) * 90;

        public static void GetWholeAndFractionalPart_DXP2004SP2_To_DXP2004SP1(int coord, out int whole, out int frac)
        {
            whole = coord / CoordWholeUnit;
            frac = coord % CoordWholeUnit;
        }

        public static int GetCoord_DXP2004SP1_To_DXP2004SP2(int whole, int frac) => whole * CoordWholeUnit + frac;

        /// <summary>
        /// Part names for naming method 0: 1 gives "A", 26 "Z", 27 "AA"; other methods give the
        /// number itself.
        /// </summary>
        public static string BuildPartName(int partNumber, int namingMethod)
        {
            if (namingMethod != 0 || partNumber <= 0)
            {
                return partNumber.ToString(CultureInfo.InvariantCulture);
            }
            var name = string.Empty;
            while (partNumber > 0)
            {
                partNumber--;
                name = (char)('A' + partNumber % 26) + name;
                partNumber /= 26;
            }
            return name;
        }

        /// <summary>
        /// The first direct parameter of the container whose text equals the given text, or null.
        /// </summary>
        public static ISchDataParameter FindFirstParameterByText(ISchDataObject container, string text)
        {
            var iterator = new SchDataIterator(container);
            iterator.SetDepth(TLookupDepth.eLookupFirstLevel);
            foreach (var obj in iterator)
            {
                if (obj is ISchDataParameter parameter && string.Equals(parameter.GetText(), text, StringComparison.OrdinalIgnoreCase))
                {
                    return parameter;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// String, date and file helpers of the schematic engine.
    /// </summary>
    public static class RtUtilEx
    {
        private static readonly Regex BusRegex = new Regex(@"^(?<prefix>.*?)\[(?<from>-?\d+)\.\.(?<to>-?\d+)\](?<suffix>.*)$", RegexOptions.Compiled);
        private static readonly Regex TrailingNumber = new Regex(@"(?<number>\d+)(?<rest>\D*)$", RegexOptions.Compiled);

        /// <summary>
        /// A bus name carries a range in brackets, like "D[0..7]".
        /// </summary>
        public static bool IsBusString(this string s) => !string.IsNullOrEmpty(s) && BusRegex.IsMatch(s);

        /// <summary>
        /// Splits a bus name: "D[0..7]" gives prefix "D", width 8, range 0 and 7. A name that is
        /// not a bus gives width 0 and range -1.
        /// </summary>
        public static void AnalyseBusString(string busString, out string prefix, out string suffix, out int width,
            out bool isBus, out bool descending, out int step, out int minPortNo, out int maxPortNo)
        {
            var match = BusRegex.Match(busString ?? string.Empty);
            isBus = match.Success;
            if (!isBus)
            {
                prefix = busString ?? string.Empty;
                suffix = string.Empty;
                width = 0;
                descending = false;
                step = 0;
                minPortNo = -1;
                maxPortNo = -1;
                return;
            }
            prefix = match.Groups["prefix"].Value;
            suffix = match.Groups["suffix"].Value;
            minPortNo = int.Parse(match.Groups["from"].Value, CultureInfo.InvariantCulture);
            maxPortNo = int.Parse(match.Groups["to"].Value, CultureInfo.InvariantCulture);
            descending = maxPortNo < minPortNo;
            step = descending ? -1 : 1;
            width = Math.Abs(maxPortNo - minPortNo) + 1;
        }

        /// <summary>
        /// Adds the increment to the last number in the string, keeping its width unless leading
        /// zeros are to be removed: "R09" + "1" gives "R10". A string without a number is left
        /// as it is.
        /// </summary>
        public static void GeneralStringInc(ref string s, string increment, bool removeLeadingZero)
        {
            if (string.IsNullOrEmpty(s) || !int.TryParse(increment, NumberStyles.Integer, CultureInfo.InvariantCulture, out var step))
            {
                return;
            }
            var match = TrailingNumber.Match(s);
            if (!match.Success)
            {
                return;
            }
            var digits = match.Groups["number"].Value;
            var value = long.Parse(digits, CultureInfo.InvariantCulture) + step;
            var text = value.ToString(CultureInfo.InvariantCulture);
            if (!removeLeadingZero && text.Length < digits.Length)
            {
                text = text.PadLeft(digits.Length, '0');
            }
            s = s.Substring(0, match.Index) + text + match.Groups["rest"].Value;
        }

        public static void IncrementStringAsNumber(ref string s) => GeneralStringInc(ref s, "1", false);

        /// <summary>
        /// "name.ext" becomes "name_1.ext", "name_2.ext", ... until the path is not in the set.
        /// </summary>
        public static string GetNextUniqueFileName(string path, ICollection<string> existing)
        {
            if (!existing.Contains(path))
            {
                return path;
            }
            var directory = Path.GetDirectoryName(path) ?? string.Empty;
            var name = Path.GetFileNameWithoutExtension(path);
            var extension = Path.GetExtension(path);
            for (int i = 1; ; i++)
            {
                var candidate = Path.Combine(directory, $"{name}_{i}{extension}");
                if (!existing.Contains(candidate))
                {
                    return candidate;
                }
            }
        }

        public static string GetCurrentDateString() => DateTime.Now.ToShortDateString();

        public static string GetCurrentTimeString() => DateTime.Now.ToShortTimeString();

        /// <summary>
        /// The last write date of the file, or an empty string when it does not exist.
        /// </summary>
        public static string GetFileDateString(string fileName) =>
            File.Exists(fileName) ? File.GetLastWriteTime(fileName).ToShortDateString() : string.Empty;

        /// <summary>
        /// The product version of the running application.
        /// </summary>
        public static string GetCurrentProductFullBuild()
        {
            var assembly = System.Reflection.Assembly.GetEntryAssembly() ?? typeof(RtUtilEx).Assembly;
            return assembly.GetName().Version?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Library sheets default to the size of a rectangular group.
        /// </summary>
        public static int GetDefaultCustomSizeX_Library(TUnitSystem unitSystem) => Rt_Schematic.Consts.cRectangularGroupDefaultXSize[unitSystem];

        public static int GetDefaultCustomSizeY_Library(TUnitSystem unitSystem) => Rt_Schematic.Consts.cRectangularGroupDefaultYSize[unitSystem];

        public static bool AltKeyDown() => (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) != 0;
    }
}

namespace Melnotro.Sch.DataModel.Utils
{
    using Rt_Schematic;

    /// <summary>
    /// Conversions between the schematic unit enumerations.
    /// </summary>
    public static class EnumUtils
    {
        /// <summary>
        /// Millimetres, centimetres, metres and automatic-metric are metric; every other unit
        /// (mils, inches, DXP units, automatic-imperial) is imperial.
        /// </summary>
        public static TUnitSystem GetUnitSystem(this TUnit unit)
        {
            switch (unit)
            {
                case TUnit.eMM:
                case TUnit.eCM:
                case TUnit.eM:
                case TUnit.eAutoMetric:
                    return TUnitSystem.eMetric;
                default:
                    return TUnitSystem.eImperial;
            }
        }
    }
}

namespace Melnotro.Sch.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Rt_Schematic;

    /// <summary>
    /// Small helpers on values and strings of the schematic engine.
    /// </summary>
    public static class ValueExtensions
    {
        /// <summary>
        /// Releases a COM wrapper the engine holds (see ComObjectReleaser); managed objects are left
        /// alone.
        /// </summary>
        public static void ReleaseComObject(this object comObject) => Melnotro.Edp.Classes.Utils.ComObjectReleaser.ReleaseComObject(comObject);

        /// <summary>
        /// True when the value equals one of the candidates.
        /// </summary>
        public static bool OneOf<T>(this T value, params T[] candidates)
        {
            if (candidates == null)
                return false;
            var comparer = EqualityComparer<T>.Default;
            foreach (var candidate in candidates)
            {
                if (comparer.Equals(value, candidate))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Left and right swap, as do top and bottom.
        /// </summary>
        public static TLeftRightSide GetOppositeSide(this TLeftRightSide side)
        {
            switch (side)
            {
                case TLeftRightSide.eLeftSide: return TLeftRightSide.eRightSide;
                case TLeftRightSide.eRightSide: return TLeftRightSide.eLeftSide;
                case TLeftRightSide.eTopSide: return TLeftRightSide.eBottomSide;
                case TLeftRightSide.eBottomSide: return TLeftRightSide.eTopSide;
                default: return side;
            }
        }

        /// <summary>
        /// The part of a bus name before its range: "D[0..7]" gives "D". Other names are returned
        /// unchanged.
        /// </summary>
        public static string GetBusPrefixFromId(this string busName)
        {
            if (string.IsNullOrEmpty(busName))
                return busName ?? string.Empty;
            int bracket = busName.IndexOf('[');
            return bracket > 0 && busName.IsBusString() ? busName.Substring(0, bracket) : busName;
        }

        /// <summary>
        /// Multi-line text as stored in one record field: "~" becomes "~~" and each line break
        /// (CR LF, LF or CR) becomes "~1".
        /// </summary>
        public static string EncodeMultiLine(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? string.Empty;
            var sb = new StringBuilder(text.Length + 8);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '~')
                {
                    sb.Append("~~");
                }
                else if (c == '\r')
                {
                    if (i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    sb.Append("~1");
                }
                else if (c == '\n')
                {
                    sb.Append("~1");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reverses EncodeMultiLine; line breaks come back as CR LF. A "~" followed by anything
        /// else is kept as it is.
        /// </summary>
        public static string DecodeMultiLine(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? string.Empty;
            var sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '~' && i + 1 < text.Length && (text[i + 1] == '~' || text[i + 1] == '1'))
                {
                    sb.Append(text[i + 1] == '~' ? "~" : "\r\n");
                    i++;
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}

namespace Melnotro.Sch.DataModel
{
    /// <summary>
    /// Calls on the host's data model helper made with the schematic interface of an object.
    /// </summary>
    public static class DataModelHelperExtensions
    {
        /// <summary>
        /// Engine objects implement both object interfaces, so the object is passed on as its
        /// Rt_Schematic interface; other objects get no net name.
        /// </summary>
        public static void SetState_DisplayMode(this SCHInterfaces.ISchComponent component, Rt_Schematic.TDisplayMode displayMode)
        {
            component.SetState_DisplayMode((byte)displayMode);
        }

        public static string GetNetNameForObject(this RT_SchDataModel.ISchDataModelHelper helper, SCHInterfaces.IGraphicalObject graphicalObject)
        {
            return graphicalObject is Rt_Schematic.ISch_GraphicalObject schObject ? helper.GetNetNameForObject(schObject) : string.Empty;
        }
    }
}
