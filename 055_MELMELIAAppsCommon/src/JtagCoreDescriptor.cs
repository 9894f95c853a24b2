using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// The settings of one core of a JTAG device: its BSDL file and packages and the user settings
    /// a JtagCore carries. Immutable; Modify returns a changed copy.
    /// </summary>
    public class JtagCoreDescriptor : System.IEquatable<JtagCoreDescriptor>
    {
        /// <summary>A core with no name and an empty BSDL file.</summary>
        public static JtagCoreDescriptor Empty =>
            new JtagCoreDescriptor("", MelmeliaFile.GetEmptyFile(MelmeliaFileType.BSDL), new List<string>(), false);

        public string Name { get; }
        public MelmeliaFile BsdlFile { get; }
        public List<string> Packages { get; }
        public bool Optional { get; }
        public bool ConnectPorts { get; }
        public NCInstruction DefaultInstruction { get; }
        public bool InternalPulls { get; }
        public NCInstruction AcInstruction { get; }
        public int AcMinPulses { get; }
        public uint AcMinTime { get; }
        public bool IgnoreDot6Stuck { get; }

        public bool IsEmpty => BsdlFile == null || string.IsNullOrEmpty(BsdlFile.FileName);

        public JtagCoreDescriptor(string name, MelmeliaFile bsdlFile, List<string> packages, bool optional)
        {
            Name = name;
            BsdlFile = bsdlFile;
            Packages = packages ?? new List<string>();
            Optional = optional;
        }

        public JtagCoreDescriptor(string name, MelmeliaFile bsdlFile, List<string> packages, bool connectPorts,
            NCInstruction defaultInstruction, bool internalPulls, NCInstruction acInstruction, int acMinPulses,
            uint acMinTime, bool ignoreDot6Stuck, bool optional = false)
            : this(name, bsdlFile, packages, optional)
        {
            ConnectPorts = connectPorts;
            DefaultInstruction = defaultInstruction;
            InternalPulls = internalPulls;
            AcInstruction = acInstruction;
            AcMinPulses = acMinPulses;
            AcMinTime = acMinTime;
            IgnoreDot6Stuck = ignoreDot6Stuck;
        }

        /// <summary>A copy with each non-null argument replacing the current value.</summary>
        public JtagCoreDescriptor Modify(string name = null, MelmeliaFile bsdlFile = null, List<string> packages = null, bool? optional = null)
        {
            return new JtagCoreDescriptor(name ?? Name, bsdlFile ?? BsdlFile, packages ?? Packages, ConnectPorts,
                DefaultInstruction, InternalPulls, AcInstruction, AcMinPulses, AcMinTime, IgnoreDot6Stuck, optional ?? Optional);
        }

        public bool Equals(JtagCoreDescriptor other)
        {
            return other != null
                && Name == other.Name
                && Equals(BsdlFile, other.BsdlFile)
                && Packages.OrderBy(p => p).SequenceEqual(other.Packages.OrderBy(p => p))
                && Optional == other.Optional
                && ConnectPorts == other.ConnectPorts
                && DefaultInstruction == other.DefaultInstruction
                && InternalPulls == other.InternalPulls
                && AcInstruction == other.AcInstruction
                && AcMinPulses == other.AcMinPulses
                && AcMinTime == other.AcMinTime
                && IgnoreDot6Stuck == other.IgnoreDot6Stuck;
        }

        public override bool Equals(object obj) => Equals(obj as JtagCoreDescriptor);

        public override int GetHashCode()
        {
            var hash = new System.HashCode();
            hash.Add(Name);
            hash.Add(BsdlFile);
            foreach (var p in Packages.OrderBy(p => p))
                hash.Add(p);
            hash.Add(Optional);
            return hash.ToHashCode();
        }
    }
}
