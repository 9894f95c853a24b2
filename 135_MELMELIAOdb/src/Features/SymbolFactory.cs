using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Reactive;
using MELMELIA.Common.Reactive;
using MELMELIA.Errors;
using MELMELIA.Odb.Features.Splitting;

namespace MELMELIA.Odb.Features
{
    internal class SymbolFactory : IWarningsSource
    {
        /// <summary>
        /// Default units for definitions that carry no units suffix; SelectUserDefinedSymbolNames
        /// also uses them for its standard-shape check.
        /// </summary>
        private readonly Units m_units;
        /// <summary>
        /// C# evaluates arguments left to right, so the order of the Next* calls inside each
        /// constructor call below fixes the order in which fields must appear in the name.
        /// </summary>
        private readonly SymbolNameParser m_parser = new SymbolNameParser();
        private readonly IUserDefinedSymbols m_userDefinedSymbols;
        /// <summary>
        /// A plain Subject keeps no history, so only observers subscribed before CreateAll runs see
        /// its warnings. Warnings from failed background parses may arrive on a thread-pool thread.
        /// </summary>
        private readonly Subject<Warning> m_warnings = new Subject<Warning>();

        public IObservable<Warning> Warnings => m_warnings;

        public SymbolFactory(Units units, IUserDefinedSymbols userDefinedSymbols)
        {
            m_units = units;
            m_userDefinedSymbols = userDefinedSymbols;
        }

        public IntKeyCollection<SymbolWithRotation> CreateAll(IReadOnlyList<string> names, UserDefinedSymbolPath path)
        {
            var result = new IntKeyCollection<SymbolWithRotation>(names.Count);
            // Created on the first user-defined name, so a list of only standard symbols allocates
            // no task list and WaitForBackgroundParsers returns at once.
            List<Task<(int, SymbolWithRotation)>>? tasks = null;

            void StartParsingSymbol(int s, string name, Units units)
            {
                // Tags each result with its input index so it can be stored after the wait. If the
                // parse faulted, t.Result throws an AggregateException and this continuation
                // faults with it, nesting one AggregateException in another. ExecuteSynchronously
                // runs this small step on the thread that completed the parse instead of queuing
                // it.
                var task = ParseUserDefinedSymbolAsync(name, units, path)
                    .ContinueWith(t => (s, t.Result), TaskContinuationOptions.ExecuteSynchronously);

                if (tasks == null)
                    tasks = new List<Task<(int, SymbolWithRotation)>> { task };
                else
                    tasks.Add(task);
            }

            void WaitForBackgroundParsers()
            {
                if (tasks == null)
                    return;

                try
                {
                    // WaitAll reports failures as one AggregateException whose inner exceptions
                    // are themselves AggregateExceptions from t.Result, so the tree is flattened
                    // before it is handed to RethrowFirstOdbException.
                    var array = tasks.ToArray();
                    Task.WaitAll(array);
                }
                catch (AggregateException x)
                {
                    x.Flatten().RethrowFirstOdbException();
                }

                // Reached with every task complete, so task.Result does not block here; these
                // results fill the slots the main loop did not assign.
                foreach (var task in tasks)
                {
                    var (s, sym) = task.Result;
                    result[s] = sym;
                }
            }

            // The loop index is the key in result; null definitions get no entry and no warning.
            for (var i = 0; i < names.Count; i++)
            {
                var symbolDefinition = names[i];
                if (symbolDefinition == null)
                    continue;

                // For example 'r100 I' yields ('r100', Imperial) and 'r100' yields ('r100',
                // m_units); an unknown suffix throws an OdbException that is not caught here and
                // ends the whole call.
                var (symbolName, units) = SplitSymbolUnits(symbolDefinition);

                // The user-defined check comes first, so if the archive has a file for a name such
                // as r100, that name is parsed from the file instead of becoming an EllipseSymbol.
                if (m_userDefinedSymbols.Exists(symbolName))
                {
                    StartParsingSymbol(i, symbolName, units);
                    continue;
                }

                var symbol = FindExistingSymbol(symbolName, units);

                // Symbol is null only when neither the standard table nor the user-defined cache
                // resolves the name, e.g. an unknown name or a standard name with a malformed
                // field.
                if (symbol.Symbol == null)
                {
                    m_warnings.OnNext(new Warning($"Symbol '{symbolDefinition}' not found"));
                    // Symbols.Null with rotation 0 keeps a symbol in every slot whose definition
                    // was present.
                    symbol = (Symbols.Null, 0f);
                }

                result[i] = symbol;
            }

            // Must come last: user-defined slots stay unassigned until their tasks are joined
            // here, and exceptions from those tasks surface only at this point.
            WaitForBackgroundParsers();
            return result;
        }

        /// <summary>
        /// Lazily yields the names whose prefix does not resolve to a standard shape, without units
        /// suffix but with their size fields. Because TryGetStandardSymbol maps field errors to
        /// null, a malformed standard name such as 'rect20' also counts as user-defined. An invalid
        /// units suffix throws only when the sequence is enumerated.
        /// </summary>
        public IEnumerable<string> SelectUserDefinedSymbolNames(IEnumerable<string> symbolDefinitions) =>
            from x in symbolDefinitions.Where(x => x != null)
            let name = SplitSymbolUnits(x).name
            let parsed = m_parser.Parse(name)
            where TryGetStandardSymbol(parsed, m_units) == null
            select name;

        /// <summary>
        /// Parse must run before Rotation is read and before the standard lookup reads fields. For
        /// 'rect20x10_90' this gives a RectangleSymbol of 20 by 10 (after unit conversion) with
        /// rotation 90. If the standard lookup returns null, the user-defined cache is searched by
        /// the full name, and a null symbol comes back when that name is absent too.
        /// </summary>
        private SymbolWithRotation FindExistingSymbol(string symbolName, Units units)
        {
            var name = m_parser.Parse(symbolName);
            var rotation = m_parser.Rotation;
            var symbol = TryGetStandardSymbol(name, units) ?? m_userDefinedSymbols[symbolName];
            return (symbol, rotation);
        }

        private (string name, Units units) SplitSymbolUnits(string symbolDefinition)
        {
            var i = symbolDefinition.IndexOf(' ');
            if (i >= 0)
            {
                var symbolName = symbolDefinition.Remove(i);
                var units     = symbolDefinition.Substring(i + 1);
                var parsedUnits = units switch
                {
                    "I" => Units.Imperial,
                    "M" => Units.Metric,
                    _ => throw new OdbException("Invalid units: '" + units + "'.")
                };
                return (symbolName, parsedUnits);
            }
            else
            {
                return (symbolDefinition, m_units);
            }
        }

        /// <summary>
        /// Only UserDefinedSymbolException, raised for a missing or unreadable file, becomes a
        /// warning. Any other exception, including the OdbException that UserDefinedSymbols throws
        /// for a circular reference, faults the returned task and is rethrown from CreateAll's
        /// wait. User-defined symbols always get rotation 0.
        /// </summary>
        private async Task<SymbolWithRotation> ParseUserDefinedSymbolAsync(string name, Units units, UserDefinedSymbolPath path)
        {
            UserDefinedSymbol userDefinedSymbol;
            try
            {
                // ConfigureAwait(false) avoids resuming on the caller's synchronization context,
                // which could deadlock while CreateAll blocks in Task.WaitAll.
                userDefinedSymbol = await m_userDefinedSymbols.ParseAsync(name, units, path).ConfigureAwait(false);
                return (userDefinedSymbol, 0f);
            }
            catch (UserDefinedSymbolException x)
            {
                var warning = Warning.FromString(x.Message);
                m_warnings.OnNext(warning);
                return (Symbols.Null, 0f); // avoid a crash, and remember that there was an error
            }
        }

        /// <summary>
        /// Returns null both for names missing from the table and for known names whose fields fail
        /// to parse, because each such failure throws an OdbException caught below. Each arm reads
        /// from m_parser, which must hold the matching Parse result. Leftover fields are ignored,
        /// so 'r10x5' is an ellipse built from 10. The names ext and null map to Symbols.Null
        /// without reading fields.
        /// </summary>
        private ISymbol? TryGetStandardSymbol(string name, Units units)
        {
            try
            {
                return name switch
                {
                    "r"         => new EllipseSymbol(m_parser.NextFeatureLength(units)),
                    "rect"      => CreateRectangle(units),
                    "s"         => new RectangleSymbol(m_parser.NextFeatureLength(units)), // same as square
                    "el"        => new EllipseSymbol(m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units)),
                    "oval"      => new OvalSymbol(m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units)), // different to r (ipc2581)
                    "thr"       => CreateRoundThermal(RoundThermalSymbol.Type.Rounded, units),
                    "ths"       => CreateRoundThermal(RoundThermalSymbol.Type.Squared, units),
                    "bfr"       => new ButterflySymbol(m_parser.NextFeatureLength(units)),
                    "bfs"       => new SquareButterflySymbol(m_parser.NextFeatureLength(units)),
                    "cross"     => CreateCross(units),
                    "di"        => new DiamondSymbol(m_parser.NextFeatureSize(units)),
                    "dogbone"   => CreateDogbone(units),
                    "donut_o"   => new OvalDonutSymbol(m_parser.NextFeatureSize(units), m_parser.NextFeatureLength(units)),
                    "donut_r"   => new RoundDonutSymbol(m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units)),
                    "donut_rc"  => CreateRectangleDonut(units),
                    "donut_s"   => CreateSquareDonut(units),
                    "donut_sr"  => new SquareRoundDonutSymbol(m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units)),
                    "dpack"     => CreateDPack(units),
                    "dshape"    => CreateRadiusedHomePlate(units),
                    "ext"       => Symbols.Null,
                    "fhplate"   => CreateFlatHomePlate(units),
                    "hex_l"     => new HorizontalHexagonSymbol(m_parser.NextFeatureSize(units), m_parser.NextFeatureLength(units)),
                    "hex_s"     => new VerticalHexagonSymbol(m_parser.NextFeatureSize(units), m_parser.NextFeatureLength(units)),
                    "hole"      => CreateHole(units),
                    "hplate"    => CreateHomePlate(units),
                    "moire"     => CreateMoire(units),
                    "null"      => Symbols.Null,
                    "o_tho"     => CreateOvalThermal(units, true),
                    "o_ths"     => CreateOvalThermal(units, false),
                    "oblong_ths"=> CreateOblongThermal(units),
                    "oct"       => new OctagonSymbol(m_parser.NextFeatureSize(units), m_parser.NextFeatureLength(units)),
                    "oval_h"    => new HalfOvalSymbol(m_parser.NextFeatureSize(units)),
                    "radhplate" => CreateRadiusedInvertedHomePlate(units),
                    "rc_tho"    => CreateRectangleThermal(units, RectangleThermalSymbol.SymbolType.OpenCorners),
                    "rc_ths"    => CreateRectangleThermal(units, RectangleThermalSymbol.SymbolType.Normal),
                    "rhplate"   => CreateInvertedHomePlate(units),
                    "s_tho"     => CreateSquareThermal(units, SquareThermalSymbol.SymbolType.OpenCorners),
                    "s_thr"     => CreateSquareThermal(units, SquareThermalSymbol.SymbolType.RoundedCorners),
                    "s_ths"     => CreateSquareThermal(units, SquareThermalSymbol.SymbolType.Normal),
                    "sr_ths"    => CreateSquareThermal(units, SquareThermalSymbol.SymbolType.SquareRound),
                    "tri"       => new TriangleSymbol(m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units)),
                    _           => null,
                };
            }
            catch (OdbException)
            {
                return null;
            }
        }

        /// <summary>
        /// Field order is a size (two numbers), two lengths, a point (two numbers), a style letter,
        /// then an optional length that defaults to 0. The letter comes right after the preceding
        /// x, and the optional length must follow the letter with no x between them.
        /// </summary>
        private ISymbol CreateCross(Units units) => new CrossSymbol(
            m_parser.NextFeatureSize(units),
            m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units),
            m_parser.NextFeaturePoint(units),
            ParseLineStyle(), m_parser.HasMoreFields ? m_parser.NextFeatureLength(units) : 0);

        /// <summary>
        /// Same pattern as CreateCross without the point: a size, three lengths, a style letter and
        /// an optional trailing length.
        /// </summary>
        private ISymbol CreateDogbone(Units units) => new DogBoneSymbol(
            m_parser.NextFeatureSize(units),
            m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units),
            ParseLineStyle(), m_parser.HasMoreFields ? m_parser.NextFeatureLength(units) : 0);

        /// <summary>
        /// A size, two lengths, then two counts that must parse as ushort (0 to 65535), then an
        /// optional length that defaults to 0.
        /// </summary>
        private ISymbol CreateDPack(Units units) => new DPackSymbol(
            m_parser.NextFeatureSize(units),
            m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units), m_parser.NextUShort(), m_parser.NextUShort(),
            m_parser.HasMoreFields ? m_parser.NextFeatureLength(units) : 0);

        /// <summary>
        /// Four leading numbers, since the vertical cut is read as a size. The two trailing lengths
        /// are optional but must come as a pair: a single trailing field makes the second read
        /// throw, which the standard lookup turns into null.
        /// </summary>
        private ISymbol CreateFlatHomePlate(Units units)
        {
            var size = m_parser.NextFeatureSize(units);
            var verticalCutSize = m_parser.NextFeatureSize(units);
            if (m_parser.HasMoreFields)
                return new FlatHomePlateSymbol(size, verticalCutSize, m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units));
            else
                return new FlatHomePlateSymbol(size, verticalCutSize);
        }

        /// <summary>
        /// The plating value is a whole x-separated field: 'hole10xpx0x0' gives drill 10, plated,
        /// and anchor offsets 0 and 0. Any value other than p, n or v throws.
        /// </summary>
        private ISymbol CreateHole(Units units)
        {
            var drillSize = m_parser.NextFeatureLength(units);
            var platingString = m_parser.NextString();
            var platingStatus = platingString switch
            {
                "p" => HoleSymbol.PlatingStatus.Plated,
                "n" => HoleSymbol.PlatingStatus.NonPlated,
                "v" => HoleSymbol.PlatingStatus.Via,
                _ => throw new OdbException("Invalid plating status value: '" + platingString + "'")
            };

            var anchorDistX = m_parser.NextFeatureLength(units);
            var anchorDistY = m_parser.NextFeatureLength(units);

            return new HoleSymbol(drillSize, platingStatus, anchorDistX, anchorDistY);
        }

        /// <summary>
        /// Three leading numbers, unlike the four of CreateFlatHomePlate; the two trailing lengths
        /// are optional as a pair.
        /// </summary>
        private ISymbol CreateHomePlate(Units units)
        {
            var size = m_parser.NextFeatureSize(units);
            var verticalCutSize = m_parser.NextFeatureLength(units);
            if (m_parser.HasMoreFields)
                return new HomePlateSymbol(size, verticalCutSize, m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units));
            else
                return new HomePlateSymbol(size, verticalCutSize);
        }

        private ISymbol CreateInvertedHomePlate(Units units)
        {
            var size = m_parser.NextFeatureSize(units);
            var verticalCutSize = m_parser.NextFeatureLength(units);
            if (m_parser.HasMoreFields)
                return new InvertedHomePlateSymbol(size, verticalCutSize, m_parser.NextFeatureLength(units), m_parser.NextFeatureLength(units));
            else
                return new InvertedHomePlateSymbol(size, verticalCutSize);
        }

        private ISymbol CreateMoire(Units units) => new MoireSymbol(
            m_parser.NextFeatureLength(units), // ring width
            m_parser.NextFeatureLength(units), // ring gap
            m_parser.NextUShort(),             // max rings
            m_parser.NextFeatureLength(units), // crosshair-length
            m_parser.NextFeatureLength(units), // crosshair-width
            m_parser.NextFloat());             // crosshair-rotation

        /// <summary>
        /// The style letter is required here: with no field left, NextFlag throws and the whole
        /// lookup yields null.
        /// </summary>
        private ISymbol CreateOblongThermal(Units units)
        {
            var size = m_parser.NextFeatureSize(units);
            var angle = m_parser.NextFloat();
            var spokes = m_parser.NextUShort();
            var gap = m_parser.NextFeatureLength(units);
            var ground = m_parser.NextFeatureLength(units);
            var flag = ParseLineStyle();
            return new OblongThermalSymbol(size, angle, spokes, gap, ground, flag);
        }

        /// <summary>
        /// Six numbers with no optional part; openCorners picks the open or closed oval thermal.
        /// </summary>
        private ISymbol CreateOvalThermal(Units units, bool openCorners)
        {
            var size = m_parser.NextFeatureSize(units);
            var angle = m_parser.NextFloat();
            var spokes = m_parser.NextUShort();
            var gap = m_parser.NextFeatureLength(units);
            var ground = m_parser.NextFeatureLength(units);
            return openCorners
                ? (ISymbol) new OpenOvalThermalSymbol(size, angle, spokes, gap, ground)
                : (ISymbol) new OvalThermalSymbol(size, angle, spokes, gap, ground);
        }

        /// <summary>
        /// The outer radius is optional; without it the two-argument constructor is used.
        /// </summary>
        private ISymbol CreateRadiusedHomePlate(Units units)
        {
            var size = m_parser.NextFeatureSize(units);
            var radiusIn = m_parser.NextFeatureLength(units);
            if (m_parser.HasMoreFields)
            {
                var radiusOut = m_parser.NextFeatureLength(units);
                return new RadiusedHomePlateSymbol(size, radiusIn, radiusOut);
            }
            return new RadiusedHomePlateSymbol(size, radiusIn);
        }

        private ISymbol CreateRadiusedInvertedHomePlate(Units units)
        {
            var size = m_parser.NextFeatureSize(units);
            var radiusIn = m_parser.NextFeatureLength(units);
            if (m_parser.HasMoreFields)
            {
                var radiusOut = m_parser.NextFeatureLength(units);
                return new RadiusedInvertedHomePlateSymbol(size, radiusIn, radiusOut);
            }
            return new RadiusedInvertedHomePlateSymbol(size, radiusIn);
        }

        /// <summary>
        /// Width and height, then optionally the flag letter r (rounded) or c (chamfered) followed
        /// by a radius and corner digits. For 'rect20x10xr5x12' the flag r is read right after the
        /// x, the radius is 5, and corners 1 and 2 give TopRight and TopLeft. Any other letter
        /// throws.
        /// </summary>
        private ISymbol CreateRectangle(Units units)
        {
            var width = m_parser.NextFeatureLength(units);
            var height = m_parser.NextFeatureLength(units);
            if (m_parser.HasMoreFields)
            {
                var shape = m_parser.NextFlag();
                if (shape == 'r' || shape == 'c')
                {
                    var (r, corner) = m_parser.ParseCorners(units);
                    return shape == 'r'
                        ? (ISymbol)new RoundedRectangleSymbol(new SizeF(width, height), r, corner)
                        : new ChamferedRectangleSymbol(new SizeF(width, height), r, corner);
                }
                throw new OdbException($"Invalid flag value: '{shape}'.");
            }
            return new RectangleSymbol(width, height);
        }

        /// <summary>
        /// Only the rounded flag r is accepted after the size and radius; a missing corner field
        /// means all corners.
        /// </summary>
        private ISymbol CreateRectangleDonut(Units units)
        {
            var size = m_parser.NextFeatureSize(units);
            var radius = m_parser.NextFeatureLength(units);

            if (m_parser.HasMoreFields)
            {
                var mode = m_parser.NextFlag();
                if (mode == 'r')
                {
                    var (r, corner) = m_parser.ParseCorners(units);
                    return new RoundedRectangleDonutSymbol(size, radius, r, corner);
                }
                throw new OdbException($"Invalid flag value: '{mode}'.");
            }
            return new RectangleDonutSymbol(size, radius);
        }

        /// <summary>
        /// The flag r switches to a rounded variant, open or closed by type alone; without a flag
        /// the type is passed through to RectangleThermalSymbol.
        /// </summary>
        private ISymbol CreateRectangleThermal(Units units, RectangleThermalSymbol.SymbolType type)
        {
            var size = m_parser.NextFeatureSize(units);
            var angle = m_parser.NextFloat();
            var spokes = m_parser.NextUShort();
            var gap = m_parser.NextFeatureLength(units);
            var ground = m_parser.NextFeatureLength(units);

            if (m_parser.HasMoreFields)
            {
                var mode = m_parser.NextFlag();
                if (mode == 'r')
                {
                    var (r, corner) = m_parser.ParseCorners(units);
                    return type == RectangleThermalSymbol.SymbolType.OpenCorners
                        ? (ISymbol) new OpenRoundedRectangleThermalSymbol(size, angle, spokes, gap, ground, r, corner)
                        : new RoundedRectangleThermalSymbol(size, angle, spokes, gap, ground, r, corner);
                }
                throw new OdbException($"Invalid flag value: '{mode}'.");
            }
            return new RectangleThermalSymbol(type, size, angle, spokes, gap, ground);
        }

        /// <summary>
        /// The rotation is reduced with the C# remainder, which keeps the sign: 450 becomes 90 and
        /// -90 stays -90.
        /// </summary>
        private ISymbol CreateRoundThermal(RoundThermalSymbol.Type type, Units units) => new RoundThermalSymbol(
            type,
            m_parser.NextFeatureLength(units), // outer diameter
            m_parser.NextFeatureLength(units), // inner diameter
            m_parser.NextFloat() % 360,        // rotation (degrees)
            m_parser.NextUShort(),             // spokes
            m_parser.NextFeatureLength(units));// gap

        private ISymbol CreateSquareDonut(Units units)
        {
            var diameter = m_parser.NextFeatureLength(units);
            var radius = m_parser.NextFeatureLength(units);
            if (m_parser.HasMoreFields)
            {
                var mode = m_parser.NextFlag();
                if (mode == 'r')
                {
                    var (r, corner) = m_parser.ParseCorners(units);
                    return new RoundedSquareDonutSymbol(diameter, radius, r, corner);
                }
                else
                {
                    throw new OdbException($"Invalid flag value: '{mode}'.");
                }
            }
            return new SquareDonutSymbol(diameter, radius);
        }

        /// <summary>
        /// With the r flag only OpenCorners is checked, so RoundedCorners, SquareRound and Normal
        /// all produce RoundedSquareThermalSymbol; the type reaches the symbol only in the
        /// unflagged case.
        /// </summary>
        private ISymbol CreateSquareThermal(Units units, SquareThermalSymbol.SymbolType type)
        {
            var innerDiameter = m_parser.NextFeatureLength(units);
            var outerDiameter = m_parser.NextFeatureLength(units);
            var angle = m_parser.NextFloat();
            var spokes = m_parser.NextUShort();
            var gap = m_parser.NextFeatureLength(units);

            if (m_parser.HasMoreFields)
            {
                var mode = m_parser.NextFlag();
                if (mode == 'r')
                {
                    var (r, corner) = m_parser.ParseCorners(units);
                    return type == SquareThermalSymbol.SymbolType.OpenCorners
                        ? (ISymbol) new OpenRoundedSquareThermalSymbol(innerDiameter, outerDiameter, angle, spokes, gap, r, corner)
                        : new RoundedSquareThermalSymbol(innerDiameter, outerDiameter, angle, spokes, gap, r, corner);
                }
                throw new OdbException($"Invalid flag value: '{mode}'.");
            }
            return new SquareThermalSymbol(type, innerDiameter, outerDiameter, angle, spokes, gap);
        }

        /// <summary>
        /// A non-letter or a missing field throws in NextFlag; a lowercase letter other than r or s
        /// throws here.
        /// </summary>
        private LineStyle ParseLineStyle()
        {
            var c = m_parser.NextFlag();
            return c switch
            {
                'r' => LineStyle.Round,
                's' => LineStyle.Square,
                _   => throw new OdbException($"Invalid corner style: '{c}'")
            };
        }
    }
}
