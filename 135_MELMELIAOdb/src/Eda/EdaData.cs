using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MELMELIA.NetClasses;
using MELMELIA.Odb.Features;

namespace MELMELIA.Odb.Eda
{
    /// <summary>
    /// The EDA data of a step: the layer list the net references number into, the nets and the
    /// packages, each numbered in file order.
    /// </summary>
    public class EdaData
    {
        public EdaData(IList<string> layerNames, IReadOnlyIntKeyCollection<Net> nets, IReadOnlyIntKeyCollection<Package> packages)
        {
            LayerNames = layerNames;
            Nets = nets;
            Packages = packages;
        }

        public IList<string> LayerNames { get; }

        public IReadOnlyIntKeyCollection<Net> Nets { get; }

        public IReadOnlyIntKeyCollection<Package> Packages { get; }
    }

    public enum SubnetType
    {
        Toeprint,
        Trace,
        Via,
        Plane,
    }

    /// <summary>
    /// A feature of a layer, by the layer's number in the EDA layer list and the feature's number
    /// in that layer's features file.
    /// </summary>
    public struct FeatureRef
    {
        public FeatureRef(char kind, int layerNumber, int featureNumber)
        {
            Kind = kind;
            LayerNumber = layerNumber;
            FeatureNumber = featureNumber;
        }

        /// <summary>C for copper, L for laminate, H for hole.</summary>
        public char Kind { get; }

        public int LayerNumber { get; }

        public int FeatureNumber { get; }
    }

    public class Subnet
    {
        private readonly List<FeatureRef> m_features = new List<FeatureRef>();

        public Subnet(SubnetType type)
        {
            Type = type;
        }

        public SubnetType Type { get; }

        /// <summary>For a toeprint subnet: the component and its toeprint on that side.</summary>
        public bool IsBottom { get; internal set; }

        public int ComponentNum { get; internal set; } = -1;

        public int ToeprintNum { get; internal set; } = -1;

        public IReadOnlyList<FeatureRef> Features => m_features;

        internal void Add(FeatureRef feature) => m_features.Add(feature);
    }

    public class Net
    {
        private readonly List<Subnet> m_subnets = new List<Subnet>();
        private Subnet[] m_subnetArray;

        public Net(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; }

        public string Name { get; }

        public Subnet[] Subnets => m_subnetArray ?? (m_subnetArray = m_subnets.ToArray());

        public IEnumerable<FeatureRef> Features => m_subnets.SelectMany(s => s.Features);

        internal void Add(Subnet subnet)
        {
            m_subnets.Add(subnet);
            m_subnetArray = null;
        }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A feature of a net on one layer, with the kind of subnet it belongs to.
    /// </summary>
    public class NetFeature
    {
        public NetFeature(Feature feature, SubnetType type)
        {
            Feature = feature;
            Type = type;
        }

        public Feature Feature { get; }

        public SubnetType Type { get; }
    }

    public class PackagePin
    {
        public PackagePin(string name, char type, PointF centre, float finishedHoleSize)
        {
            Name = name;
            Type = type;
            Centre = centre;
            FinishedHoleSize = finishedHoleSize;
        }

        public string Name { get; }

        /// <summary>T for through-hole, B for blind, S for surface.</summary>
        public char Type { get; }

        public PointF Centre { get; }

        public float FinishedHoleSize { get; }

        /// <summary>The pin's outline shape; null while the parser does not keep outline records.</summary>
        public Feature Outline { get; internal set; }

        public override string ToString() => Name;
    }

    public class Package
    {
        private readonly IntKeyCollection<PackagePin> m_pins = new IntKeyCollection<PackagePin>();

        public Package(string name, float pitch, RectangleF bounds)
        {
            Name = name;
            Pitch = pitch;
            Bounds = bounds;
        }

        public string Name { get; }

        public float Pitch { get; }

        public RectangleF Bounds { get; }

        public IReadOnlyIntKeyCollection<PackagePin> Pins => m_pins;

        /// <summary>The package's outline shape; null while the parser does not keep outline records.</summary>
        public Feature Outline { get; internal set; }

        internal void Add(PackagePin pin) => m_pins.Add(pin);

        public override string ToString() => Name;
    }

    /// <summary>
    /// A pin of a placed component, with the package pin and the net and subnet it joins; a
    /// negative net or subnet number means no net.
    /// </summary>
    public class ComponentPin
    {
        public ComponentPin(int packagePinNum, int netNum, int subnetNum, string name, PointF position, Orientation orientation)
        {
            PackagePinNum = packagePinNum;
            NetNum = netNum;
            SubnetNum = subnetNum;
            Name = name;
            Position = position;
            Orientation = orientation;
        }

        public int PackagePinNum { get; }

        public int NetNum { get; }

        public int SubnetNum { get; }

        public string Name { get; }

        public PointF Position { get; }

        public Orientation Orientation { get; }

        public PackagePin PackagePin { get; internal set; }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A component placed on a component layer, with its pins and the BOM details given for it.
    /// </summary>
    public class Component
    {
        private readonly List<ComponentPin> m_pins = new List<ComponentPin>();
        private readonly Dictionary<BomField, string> m_bomFields = new Dictionary<BomField, string>();

        public Component(string reference, string partName, int packageNum, PointF location, Orientation orientation)
        {
            Reference = reference;
            PartName = partName;
            PackageNum = packageNum;
            Location = location;
            Orientation = orientation;
        }

        public string Reference { get; }

        public string PartName { get; }

        public int PackageNum { get; }

        public Package Package { get; internal set; }

        public PointF Location { get; }

        public Orientation Orientation { get; }

        public IReadOnlyList<ComponentPin> Pins => m_pins;

        public IReadOnlyDictionary<BomField, string> BomFields => m_bomFields;

        public string BomDescription { get; private set; }

        public string BomPartNumber { get; private set; }

        public bool IsStandardPartNumber { get; private set; }

        internal void Add(ComponentPin pin) => m_pins.Add(pin);

        internal void AddBomField(BomField field, string value) => m_bomFields[field] = value;

        internal void AppendBomDescription(string value)
        {
            BomDescription = string.IsNullOrEmpty(BomDescription) ? value : BomDescription + " " + value;
        }

        internal void SetBomPartNumber(string value, bool standard)
        {
            BomPartNumber = value;
            IsStandardPartNumber = standard;
        }

        public override string ToString() => Reference;
    }
}
