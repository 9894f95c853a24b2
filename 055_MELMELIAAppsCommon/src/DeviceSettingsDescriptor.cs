/*
 * Describes how each board device is set up for analysis: as a JTAG device with one core or
 * several, a JTAG device paired with test settings, a logic device, a test device, an
 * uncategorised device or an unfitted device. Every descriptor has a shallow Clone, a DeepClone
 * that also clones its device, files and nested parts, and a SubstituteDevice that rebuilds it
 * around another device. Each also has Accept for a visitor and a LogText array. The copy methods
 * build new instances rather than editing the existing one. Equality compares type-specific
 * fields, and hash codes add those fields the same way, so equal descriptors hash alike.
 */
using System.Collections.Generic;
using System.Linq;

using MELMELIA.AnalysisEngine;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Has two modes fixed by the constructor used. In single-core mode the base file is the core's
    /// BSDL file, Cores holds exactly one core and JtagPins is null. In multicore mode the base
    /// file is an MCD file, Cores holds any number of cores, and JtagPins comes from the caller.
    /// </summary>
    public class JTAGDeviceDescriptor : FileNameSettingsDescriptor, INoWarn
    {
        public bool IsMulticore { get; }
        /// <summary>
        /// NoWarn has a setter, so it can change after construction; every copy method takes
        /// whatever value it holds at the time of the call.
        /// </summary>
        public bool NoWarn { get; set; }
        public IEnumerable<JtagCoreDescriptor> Cores { get; }
        public JtagPinNumbers JtagPins { get; }
        /// <summary>
        /// The core is dereferenced to get its BSDL file for the base class, so it must not be
        /// null; ConvertSingle substitutes JtagCoreDescriptor.Empty for this reason.
        /// </summary>
        public JTAGDeviceDescriptor(
            DeviceDescriptor device,
            JtagCoreDescriptor core,
            string deviceNote,
            bool noWarn) :
            base(device, core.BsdlFile, DeviceSettingsType.JTAG, deviceNote)
        {
            IsMulticore = false;
            Cores = new[] { core };
            NoWarn = noWarn;
        }

        /// <summary>
        /// Builds the single core from the file, naming it after the project file name without its
        /// extension: for example "U12.bsd" gives the core name "U12".
        /// </summary>
        public JTAGDeviceDescriptor(
            DeviceDescriptor device, 
            MelmeliaFile fileName, 
            List<string> packages, 
            string note = "") :
            this
            (
                device, 
                new JtagCoreDescriptor(System.IO.Path.GetFileNameWithoutExtension(fileName.ProjectFileName), fileName, packages, false),
                note,
                false
            ) { }

        /// <summary>
        /// Each argument left null keeps the current value, so null cannot be used to clear a
        /// field. Throws on a multicore descriptor so that the single-core invariants are never
        /// applied to an MCD.
        /// </summary>
        public JTAGDeviceDescriptor ModifySingle(
            DeviceDescriptor device = null,
            JtagCoreDescriptor core = null,
            string deviceNote = null,
            bool? noWarn = null)
        {
            if (IsMulticore)
            {
                throw new System.InvalidOperationException("Trying to modify an MCD assuming it's a single core device");
            }
            
            return new JTAGDeviceDescriptor(
                device ?? Device, 
                core ?? Cores.FirstOrDefault(), 
                deviceNote ?? DeviceNote, 
                noWarn ?? NoWarn);
        }

        /// <summary>
        /// Cores is copied into a new list, so later changes to the caller's sequence do not alter
        /// this descriptor; jtagPins is stored as given and may be null.
        /// </summary>
        public JTAGDeviceDescriptor(
            DeviceDescriptor device,
            MelmeliaFile mcdFile,
            IEnumerable<JtagCoreDescriptor> cores,
            string deviceNote,
            bool noWarn,
            JtagPinNumbers jtagPins) :
            base(device, mcdFile, DeviceSettingsType.JTAG, deviceNote)
        {
            IsMulticore = true;
            Cores = cores.ToList();
            NoWarn = noWarn;
            JtagPins = jtagPins;
        }

        /// <summary>
        /// Works like ModifySingle: null means keep the current value. When cores is null, the
        /// current Cores are passed back and the constructor copies them into a fresh list.
        /// </summary>
        public JTAGDeviceDescriptor ModifyMulti(
            DeviceDescriptor device = null,
            MelmeliaFile mcdFile = null,
            IEnumerable<JtagCoreDescriptor> cores = null,
            string deviceNote = null,
            bool? noWarn = null,
            JtagPinNumbers jtagPins = null)
        {
            if (!IsMulticore)
            {
                throw new System.InvalidOperationException("Trying to modify a single core device assuming it's an MCD");
            }

            return new JTAGDeviceDescriptor(
                device ?? Device,
                mcdFile ?? Filename,
                cores ?? Cores,
                deviceNote ?? DeviceNote,
                noWarn ?? NoWarn,
                jtagPins ?? JtagPins);
        }
       
        /// <summary>
        /// Collapsing to a single core keeps only the first core and drops the MCD file and
        /// JtagPins. With no cores it uses JtagCoreDescriptor.Empty, because the single-core
        /// constructor reads the core's BSDL file.
        /// </summary>
        public JTAGDeviceDescriptor ConvertSingle()
        {
            if (!IsMulticore)
            {
                return this;
            }
            
            var core = Cores.FirstOrDefault() ?? JtagCoreDescriptor.Empty;
            return new JTAGDeviceDescriptor(
                Device, 
                core, 
                DeviceNote, 
                NoWarn);
        }

        /// <summary>
        /// Keeps only the first core that is not empty. If that core has a null or empty name, it
        /// is renamed after its BSDL file: a core with no name and file "IC5.bsdl" becomes "IC5".
        /// The core is also marked optional. If every core is empty, the result has no cores; the
        /// MCD file is an empty file of MCD type.
        /// </summary>
        public JTAGDeviceDescriptor ConvertMulti()
        {
            if (IsMulticore)
            {
                return this;
            }

            var core = Cores.FirstOrDefault(c => !c.IsEmpty);
            if (core != null)
            {
                var coreName = core.Name;
                if (string.IsNullOrEmpty(coreName))
                {
                    coreName = System.IO.Path.GetFileNameWithoutExtension(core.BsdlFile.ProjectFileName);
                }

                core = core.Modify(
                    name: coreName,
                    optional: true);
            }

            return new JTAGDeviceDescriptor(
                Device,
                MelmeliaFile.GetEmptyFile(MelmeliaFileType.Mcd),
                core != null
                    ? new[] { core }
                    : System.Linq.Enumerable.Empty<JtagCoreDescriptor>(),
                DeviceNote,
                NoWarn, 
                JtagPinNumbers.Null); // MCD conversions have no PCPINS
        }
        
        /// <summary>
        /// Calling Modify with no arguments rebuilds the descriptor with the same values, so the
        /// copy shares its device, file and core references with the original.
        /// </summary>
        public override DeviceSettingsDescriptor Clone()
        {
            return IsMulticore
                ? ModifyMulti()
                : ModifySingle();
        }

        /// <summary>
        /// The local function rebuilds each core with a cloned BSDL file and a new package list, so
        /// the copy's cores do not share those objects with the original.
        /// </summary>
        public override DeviceSettingsDescriptor DeepClone()
        {   
            List<JtagCoreDescriptor> CloneCores()
            {
                return Cores.Select(
                        c => c.Modify(
                            bsdlFile: c.BsdlFile.Clone(),
                            packages: c.Packages.ToList()))
                    .ToList();
            }

            if (IsMulticore)
            {
                var cloneDevice = Device.Clone();
                var cloneMcd = Filename.Clone();
                var cloneCores = CloneCores();
                // JtagPins may be null even in multicore mode, hence the null-conditional; a null
                // result leaves ModifyMulti keeping the current null.
                var clonePcPins = JtagPins?.Modify();
                
                return ModifyMulti(
                    device: cloneDevice,
                    mcdFile: cloneMcd,
                    cores: cloneCores,
                    jtagPins: clonePcPins);
            }

            // Single-core mode always holds exactly one core, so First cannot throw here; the
            // device note and NoWarn are carried over by ModifySingle.
            return ModifySingle(
                device: Device.Clone(),
                core: CloneCores().First());
        }

        public override DeviceSettingsDescriptor SubstituteDevice(DeviceDescriptor newDevice)
        {
            return IsMulticore
                ? ModifyMulti(device: newDevice)
                : ModifySingle(device: newDevice);
        }

        /// <summary>
        /// The last entry is the core count, which is always "1" in single-core mode.
        /// </summary>
        public override string[] LogText => new[]
        {
            "JTAG",
            Device.ToString(),
            FileDisplayName,
            DeviceNote,
            NoWarn.ToString(),
            Cores.Count().ToString()
        };

        public override void Accept(IDeviceSettingsDescriptorVisitor v)
        {
            v.Visit(this);
        }

        /// <summary>
        /// Cores are sorted by name on both sides before comparing, so their order does not matter.
        /// If this side has no pins, the other side must have none either; otherwise pins are
        /// compared with JtagPins.Equals. Fields held by the base class are checked last.
        /// </summary>
        public override bool Equals(DeviceSettingsDescriptor other)
        {
            if (!(other is JTAGDeviceDescriptor jtag)) return false;
            if (NoWarn != jtag.NoWarn) return false;
            if (IsMulticore != jtag.IsMulticore) return false;
            if (!Cores.OrderBy(n => n.Name).SequenceEqual(jtag.Cores.OrderBy(n => n.Name))) return false;
            if (JtagPins == null && jtag.JtagPins != null) return false;
            if(JtagPins?.Equals(jtag.JtagPins) == false) return false;
            return base.Equals(other);
        }

        /// <summary>
        /// Adds the same fields Equals compares, with the cores sorted by name so that equal
        /// descriptors hash alike whatever their core order; pins are added only when present.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new System.HashCode();
            hash.Add(base.GetHashCode());
            hash.Add(NoWarn);
            hash.Add(IsMulticore);
            foreach (var core in Cores.OrderBy(c => c.Name)) hash.Add(core);
            if (JtagPins != null) hash.Add(JtagPins);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Treats two lists as equal when their counts match and every item of x occurs in y, so
        /// ["a","b"] and ["b","a"] match. ["a","a","b"] and ["a","b","b"] also match, since only
        /// counts and membership are checked. The hash sorts ordinally so that order does not
        /// change it. Null lists throw.
        /// </summary>
        public class PackageFileComparer 
            : EqualityComparer<List<string>>
        {
            public override bool Equals(List<string> x, List<string> y)
            {
                if (x.Count != y.Count) return false;
                foreach (var path in x)
                {
                    if (!y.Contains(path))
                        return false;
                }

                return true;
            }

            public override int GetHashCode(List<string> obj)
            {
                var hash = new System.HashCode();
                foreach (var path in obj.OrderBy(p => p, System.StringComparer.Ordinal))
                {
                    hash.Add(path);
                }

                return hash.ToHashCode();
            }
        }
    }
    
    /// <summary>
    /// Pairs a JTAG descriptor with a test descriptor; the base device and file come from the JTAG
    /// part, and the base note is always empty.
    /// </summary>
    public class JTAGTestDeviceDescriptor : FileNameSettingsDescriptor
    {
        public JTAGTestDeviceDescriptor(
            JTAGDeviceDescriptor jtagDesc,
            TestDeviceDescriptor testDesc)
            : base(
                jtagDesc.Device,
                jtagDesc.Filename,
                DeviceSettingsType.JTAGTest,
                "")
        {
            JTAGSettings = jtagDesc;
            TestSettings = testDesc;
        }
        public JTAGDeviceDescriptor JTAGSettings { get; }
        public TestDeviceDescriptor TestSettings { get; }

        public override DeviceSettingsDescriptor Clone()
        {
            return new JTAGTestDeviceDescriptor(JTAGSettings, TestSettings);
        }
        public override DeviceSettingsDescriptor DeepClone()
        {
            return new JTAGTestDeviceDescriptor(
                (JTAGDeviceDescriptor)JTAGSettings.DeepClone(),
                (TestDeviceDescriptor)TestSettings.DeepClone());
        }
       
        /// <summary>
        /// The device is substituted in both parts before they are paired again; the "as" casts
        /// yield null if a part's SubstituteDevice returns another type.
        /// </summary>
        public override DeviceSettingsDescriptor SubstituteDevice(DeviceDescriptor newDevice)
        {
            var jtagDesc = JTAGSettings.SubstituteDevice(newDevice) as JTAGDeviceDescriptor;
            var testDesc = TestSettings.SubstituteDevice(newDevice) as TestDeviceDescriptor;
            return new JTAGTestDeviceDescriptor(jtagDesc, testDesc);
        }

        public override string[] LogText => new[]
        {
            "JTAGTEST",
            Device.ToString(),
            FileDisplayName,
            DeviceNote,
            TestSettings.ToString(),
            JTAGSettings.Cores.Count().ToString()
        };

        public override void Accept(IDeviceSettingsDescriptorVisitor v)
        {
            v.Visit(this);
        }

        /// <summary>
        /// Equality and the hash use only the two parts, not the base fields, which the JTAG part
        /// already covers.
        /// </summary>
        public override bool Equals(DeviceSettingsDescriptor other)
        {
            if (!(other is JTAGTestDeviceDescriptor jt)) return false;
            return JTAGSettings.Equals(jt.JTAGSettings) && TestSettings.Equals(jt.TestSettings);
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(JTAGSettings, TestSettings);
        }
    }

    /// <summary>
    /// Keeps its state in a mutable Settings object, and NoWarn forwards to it; a shallow Clone
    /// therefore gets new Settings built from the same file, namespace and footprint references.
    /// </summary>
    public class LogicDeviceDescriptor : FileNameSettingsDescriptor, INoWarn
    {
        public LogicDeviceSettings Settings { get; }

        public LogicDeviceDescriptor(
            DeviceDescriptor device,
            MelmeliaFile fileName,
            ProjectClasses.Logic.LDDFileNamespace ns,
            string deviceTypeKey,
            ProjectClasses.Logic.LogicFootPrint footPrint,
            string deviceNote,
            bool noWarn)
            : base(device, fileName, DeviceSettingsType.Logic, deviceNote)
        {
            // The device note is stored both here and in the base class, and the logic identifier
            // groups the file, type key, footprint and namespace.
            Settings = new LogicDeviceSettings
            {
                DeviceNote = deviceNote,
                NoWarn = noWarn,
                Logic = new Categorisation.LogicIdentifier(fileName, deviceTypeKey, footPrint, ns)
            };
        }

        public override DeviceSettingsDescriptor Clone()
        {
            return Copy();
        }

        public override DeviceSettingsDescriptor DeepClone()
        {
            return DeepCopy();
        }
        public override DeviceSettingsDescriptor SubstituteDevice(DeviceDescriptor newDevice)
        {
            return Copy(newDevice);
        }

        /// <summary>
        /// Shared by Clone and SubstituteDevice: a null newDevice keeps the current device. Every
        /// other value is passed through unchanged.
        /// </summary>
        private DeviceSettingsDescriptor Copy(DeviceDescriptor newDevice = null)
        {
            return new LogicDeviceDescriptor(
                newDevice ?? Device,
                Settings.Logic.File,
                Settings.Logic.Namespace,
                Settings.Logic.LogicKey,
                Settings.Logic.FootPrint,
                Settings.DeviceNote,
                Settings.NoWarn);
        }
        private DeviceSettingsDescriptor DeepCopy()
        {
            // Rebuilds the namespace from whichever form it holds: the built-in value when BuiltIn
            // has one, otherwise the user namespace.
            ProjectClasses.Logic.LDDFileNamespace CopyNamespace(in ProjectClasses.Logic.LDDFileNamespace space)
            {
                if (!space.BuiltIn.HasValue)
                {
                    return new ProjectClasses.Logic.LDDFileNamespace(space.UserNamespace);
                }
                return new ProjectClasses.Logic.LDDFileNamespace(space.BuiltIn.Value);
            }

            return new LogicDeviceDescriptor(
                Device.Clone(),
                Settings.Logic.File.Clone(),
                CopyNamespace(Settings.Logic.Namespace),
                Settings.Logic.LogicKey,
                Settings.Logic.FootPrint.Clone(),
                Settings.DeviceNote,
                Settings.NoWarn);
        }

        public override string[] LogText => new[]
        {
            "Logic",
            Device.ToString(),
            Settings.Logic.File,
            Settings.Logic.LogicKey,
            Settings.Logic.FootPrint.Designator,
            Settings.DeviceNote,
            Settings.NoWarn.ToString()
        };

        public bool NoWarn { get => Settings.NoWarn; set => Settings.NoWarn = value; }
        
        public override void Accept(IDeviceSettingsDescriptorVisitor v)
        {
            v.Visit(this);
        }

        /// <summary>
        /// NoWarn forwards to Settings.NoWarn, so both checks read the same value; the note and
        /// logic identifier are compared before the base fields.
        /// </summary>
        public override bool Equals(DeviceSettingsDescriptor other)
        {
            if (!(other is LogicDeviceDescriptor logicDd)) return false;
            if (NoWarn != logicDd.NoWarn) return false;
            if (Settings.NoWarn != logicDd.Settings.NoWarn) return false;
            if (Settings.DeviceNote != logicDd.Settings.DeviceNote) return false;
            if (!Settings.Logic.Equals(logicDd.Settings.Logic)) return false;
           
            return base.Equals(other);
        }
        
        /// <summary>
        /// Adds the same fields Equals compares, in the same order, so equal descriptors hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new System.HashCode();
            hash.Add(base.GetHashCode());
            hash.Add(NoWarn);
            hash.Add(Settings.NoWarn);
            hash.Add(Settings.DeviceNote);
            hash.Add(Settings.Logic);
            return hash.ToHashCode();
        }
    }

    /// <summary>
    /// Plain mutable fields. DeviceNote starts as an empty string rather than null, and Logic stays
    /// null until a constructor sets it.
    /// </summary>
    public class LogicDeviceSettings
    {
        public bool NoWarn;

        public string DeviceNote = string.Empty;

        public Categorisation.LogicIdentifier Logic;
    }

    /// <summary>
    /// Built from a project file, from a library file with an IO context, or by copying another
    /// test descriptor with an optional new device or file.
    /// </summary>
    public class TestDeviceDescriptor : AssignedFileSettingsDescriptor, INoWarn
    {
        public TestDeviceDescriptor(
            DeviceDescriptor device,
            MelmeliaFile fileName,
            string deviceNote,
            bool noWarn,
            DeviceDescriptor useDevice,
            IEnumerable<ConfigValue> config) 
            : base(device, fileName, DeviceSettingsType.Test, deviceNote)
        {
            NoWarn = noWarn;
            UseDevice = useDevice;
            Configuration = config.ToList();
        }

        public TestDeviceDescriptor(
            DeviceDescriptor device,
            LibraryFile libFile,
            string deviceNote,
            bool noWarn,
            DeviceDescriptor useDevice,
            IEnumerable<ConfigValue> config,
            IIoContext brdIo) : base(device, libFile, brdIo, DeviceSettingsType.Test, deviceNote)
        {
            NoWarn = noWarn;
            UseDevice = useDevice;
            Configuration = config.ToList();
        }

        /// <summary>
        /// The base constructor applies any new device or file first. Each configuration value is
        /// then re-pointed at the resulting Device's reference, so after a substitution the values
        /// refer to the new device.
        /// </summary>
        public TestDeviceDescriptor(
            TestDeviceDescriptor other,
            DeviceDescriptor newDevice = null,
            MelmeliaFile filename = null) : base(other, newDevice, filename)
        {
            NoWarn = other.NoWarn;
            UseDevice = other.UseDevice;
            IsConnectDevice = other.IsConnectDevice;
            Configuration = other.Configuration.Select(cv => cv.WithReference(Device.Reference)).ToList();
        }

        public bool NoWarn { get; set; }

        public DeviceDescriptor UseDevice { get; }

        public IEnumerable<ConfigValue> Configuration { get; }

        /// <summary>
        /// UseDevice is appended only when set, so the array has five or six entries.
        /// </summary>
        public override string[] LogText
        {
            get
            {
                var res = new[]
                {
                    "Test",
                    Device.ToString(),
                    Filename,
                    DeviceNote,
                    NoWarn.ToString()
                };

                if (UseDevice != null)
                    return res.Concat(new[] { UseDevice.ToString() }).ToArray();
                else
                    return res;
            }
        }

        public override DeviceSettingsDescriptor Clone()
        {
            return new TestDeviceDescriptor(
                this
            );
        }

        /// <summary>
        /// Clones the device, the file, the use-device when present and each configuration value;
        /// the device note and NoWarn are copied as they are.
        /// </summary>
        public override DeviceSettingsDescriptor DeepClone()
        {
            return new TestDeviceDescriptor(
                Device.Clone(),
                Filename.Clone(),
                DeviceNote,
                NoWarn,
                UseDevice?.Clone(),
                Configuration.Select(cv => cv.Clone()).ToList()
            );
        }

        public override DeviceSettingsDescriptor SubstituteDevice(DeviceDescriptor newDevice)
        {
            return new TestDeviceDescriptor(this, newDevice);
        }

        public override void Accept(IDeviceSettingsDescriptorVisitor v)
        {
            v.Visit(this);
        }

        /// <summary>
        /// A missing UseDevice must be missing on both sides. Configuration values are sorted by
        /// key and compared with ConfigValueComparer, so their order does not matter. The base
        /// fields are compared last.
        /// </summary>
        public override bool Equals(DeviceSettingsDescriptor other)
        {
            if (!(other is TestDeviceDescriptor td))
            {
                return false;
            }
            if (NoWarn != td.NoWarn)
            {
                return false;
            }
            if (UseDevice == null && td.UseDevice != null)
            {
                return false;
            }
            // When UseDevice is null the expression is null rather than true, so this check is
            // skipped; it rejects only a set UseDevice that differs.
            if (!UseDevice?.Equals(td.UseDevice) == true)
            {
                return false;
            }
            if (!Configuration.OrderBy(c => c.Key).SequenceEqual(td.Configuration.OrderBy(c => c.Key),
                ConfigValueComparer.Instance))
            {
                return false;
            }
            return base.Equals(other);
        }

        /// <summary>
        /// Uses the same comparer and key order as Equals, so equal descriptors hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new System.HashCode();
            hash.Add(base.GetHashCode());
            hash.Add(NoWarn);
            if (UseDevice != null) hash.Add(UseDevice);
            foreach (var config in Configuration.OrderBy(c => c.Key))
            {
                hash.Add(config, ConfigValueComparer.Instance);
            }
            return hash.ToHashCode();
        }
    }
    /// <summary>
    /// Holds only a device, with type Unknown and an empty note.
    /// </summary>
    public class UncategorisedDeviceDescriptor : DeviceSettingsDescriptor
    {
        public UncategorisedDeviceDescriptor(
            DeviceDescriptor device)
            : base(device, DeviceSettingsType.Unknown, "")
        {

        }
        public override DeviceSettingsDescriptor Clone()
        {
            return new UncategorisedDeviceDescriptor(
                Device
            );
        }

        public override DeviceSettingsDescriptor DeepClone()
        {
            return new UncategorisedDeviceDescriptor(
                Device.Clone()
            );
        }
        /// <summary>
        /// newDevice is already a DeviceDescriptor, so the cast passes it through unchanged.
        /// </summary>
        public override DeviceSettingsDescriptor SubstituteDevice(DeviceDescriptor newDevice)
        {
            return new UncategorisedDeviceDescriptor(newDevice as DeviceDescriptor);
        }
        public override string[] LogText => new[]
        {
            "Uncategorised",
            Device.ToString()
        };

        public override void Accept(IDeviceSettingsDescriptorVisitor v)
        {
            v.Visit(this);
        }
    }


    /// <summary>
    /// Holds a device and a note, with type Unfitted; every copy method carries the note over.
    /// </summary>
    public class UnfittedDeviceDescriptor : DeviceSettingsDescriptor
    {
        public UnfittedDeviceDescriptor(
            DeviceDescriptor device,
            string deviceNote)
            : base(device, DeviceSettingsType.Unfitted, deviceNote)
        {

        }
        public override DeviceSettingsDescriptor Clone()
        {
            return new UnfittedDeviceDescriptor(
                Device,
                DeviceNote
            );
        }
        public override DeviceSettingsDescriptor DeepClone()
        {
            return new UnfittedDeviceDescriptor(
                Device.Clone(),
                DeviceNote
            );
        }
        public override DeviceSettingsDescriptor SubstituteDevice(DeviceDescriptor newDevice)
        {
            return new UnfittedDeviceDescriptor(newDevice as DeviceDescriptor, DeviceNote);
        }
        public override string[] LogText => new[]
        {
            "Unfitted",
            Device.ToString(),
            DeviceNote
        };

        public override void Accept(IDeviceSettingsDescriptorVisitor v)
        {
            v.Visit(this);
        }
    }
}
