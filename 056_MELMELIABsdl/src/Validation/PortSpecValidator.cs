/*
 * Turns the parsed port specifications into port objects in Data.Ports, one per port name. A name
 * declared once becomes a scalar Port or a PortVector, depending on whether it has a vector range.
 * A name declared several times is merged into a single PortVector if every declaration is a bit
 * vector; otherwise only its first declaration is kept and an error may be raised. Merging reports
 * overlapping ranges. In strict mode it also reports repeated definitions before 2013, and from
 * 2013 on it reports differing directions and gaps between ranges.
 */
namespace MELMELIA.Bsdl.Validation
{
    using System.Collections.Generic;
    using System.Linq;
    using MELMELIA.Bsdl.Parser;
    using MELMELIA.Collections;

    internal class PortSpecValidator : ValidationStep
    {
        public PortSpecValidator(State state)
            : base(state)
        {
        }

        public override void Validate()
        {
            var specs = new List<PortSpec>();

            foreach (string name in Data.PortSpecs.Names)
            {
                // The list is shared across names and must be emptied first, so the declarations
                // of the previous name are not carried into this one.
                specs.Clear();
                specs.AddRange(Data.PortSpecs.Spec[name]);

                if (specs.Count > 1)
                {
                    // A scalar mixed with vectors cannot be merged, so the name falls back to its
                    // first declaration. After this block, a count above one implies every entry
                    // has a VectorRange, which the ! in CheckOverlappingRanges and MergeSpec
                    // relies on.
                    if (specs.Any(x => x.VectorRange == null))
                    {
                        PortSpec keepSpec = specs[0];

                        // Outside strict mode, repeated declarations that all compare equal are
                        // collapsed silently; differing ones are reported in either mode.
                        if (Strict || !specs.AllEqual(out _))
                        {
                            Errors.AddError(
                                keepSpec.LineNo,
                                "Port " + keepSpec.Name + " appears twice in the port list but not all instances are a bit_vector.",
                                "1149.1-2013 B.8.3.1.c1");
                        }

                        specs.Clear();
                        specs.Add(keepSpec);
                    }
                }

                if (specs.Count > 1)
                {
                    PortBase? vector = MergePortSpecs(specs);
                    if (vector != null)
                        Data.Ports.Add(vector);
                }   
                else
                {
                    Data.Ports.Add(GeneratePort(specs[0]));
                }
            }
        }

        private static PortBase GeneratePort(PortSpec spec)
        {
            if (spec.VectorRange is { })
                return new PortVector(spec);
            else
                return new Port(spec);
        }

        private PortBase? MergePortSpecs(List<PortSpec> specs)
        {
            PortVector? vector = null;
            bool isFirst = true;

            CheckOverlappingRanges(specs);
            
            foreach (PortSpec spec in specs)
            {
                // Before 2013 a name may not repeat at all, so three declarations of one name
                // produce two errors, one for each spec after the first.
                if (Strict && !Data.Spec.Is2013OrLater() && !isFirst)
                {
                    Errors.AddError(
                        spec.LineNo,
                        "Port " + spec.Name + " defined more than once.",
                        "1149.1-2001 B.8.3.3b");
                }

                if (vector == null)
                {
                    vector = new PortVector(spec);
                }
                else
                {
                    MergeSpec(vector, spec);
                }

                isFirst = false;
            }
            
            if (Strict && Data.Spec.Is2013OrLater())
            {
                // vector is non-null here because the caller passes at least two specs. Any
                // subscript of Range that has no entry in the merged vector counts as a gap.
                if (vector!.Range.Any(subscript => vector[subscript] == null))
                {
                    Errors.AddError(
                        specs[0].LineNo,
                        $"Port " + specs[0].Name + " appears multiple times in the port list and has gaps between its ranges.",
                        "1149.1-2013 B.8.3.1.c3");
                }
            }

            return vector;
        }

        private void CheckOverlappingRanges(List<PortSpec> specs)
        {
            // Stops at the first overlapping pair, so at most one overlap error is reported per
            // name; for example, ranges 0 to 3, 2 to 5 and 3 to 7 yield a single error.
            for (int i = 0; i < specs.Count; ++i)
            {
                for (int j = i + 1; j < specs.Count; ++j)
                {
                    var range1 = specs[i].VectorRange!.Value;
                    var range2 = specs[j].VectorRange!.Value;

                    if (range1.Overlaps(range2))
                    {
                        Errors.AddError(
                            specs[i].LineNo,
                            "Port " + specs[i].Name + " appears multiple times in the port list with overlapping ranges.",
                            "1149.1-2013 B.8.3.1.c2");

                        return;
                    }
                }
            }
        }

        private void MergeSpec(PortVector vector, PortSpec spec)
        {
            var vectorRange = spec.VectorRange!.Value;

            if (Strict && Data.Spec.Is2013OrLater())
            {
                if (vectorRange.Direction != vector.Range.Direction)
                {
                    Errors.AddError(
                        spec.LineNo,
                        "Port " + spec.Name + " appears multiple times in the port list with differing directions.",
                        "1149.1-2013 B.8.3.1.c4");
                }
            }

            vector.AddPorts(spec);
        }
    }
}
