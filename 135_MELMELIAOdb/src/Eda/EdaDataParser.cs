using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using MELMELIA.Errors;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Features;

namespace MELMELIA.Odb.Eda
{
    /// <summary>
    /// Reads a step's eda/data file: the LYR layer list, NET records with their SNT subnets and
    /// FID feature references, and PKG records with their PIN records. Outline records are not
    /// kept.
    /// </summary>
    internal class EdaDataParser : IWarningsSource
    {
        private readonly LineRecordTextParser m_records;
        private readonly LayerCollection m_layers;
        private readonly bool m_netlistOnly;
        private readonly List<string> m_layerNames = new List<string>();
        private readonly IntKeyCollection<Net> m_nets = new IntKeyCollection<Net>();
        private readonly IntKeyCollection<Package> m_packages = new IntKeyCollection<Package>();
        private Net m_net;
        private Subnet m_subnet;
        private Package m_package;
        private readonly ReplaySubject<Warning> m_warnings = new ReplaySubject<Warning>();

        public EdaDataParser(FileContents data, string filename, LayerCollection layers, bool netlistOnly)
        {
            m_layers = layers;
            m_netlistOnly = netlistOnly;
            m_records = new LineRecordTextParser(data, filename) { OnNextRecord = NextRecord };
        }

        public IObservable<Warning> Warnings => m_records.Warnings.Merge(m_warnings);

        public EdaData Parse()
        {
            m_records.Parse();
            return new EdaData(m_layerNames.AsReadOnly(), m_nets, m_packages);
        }

        private bool NextRecord(LineRecordType type)
        {
            switch (type.Value)
            {
                case LineRecordTypes.Layers:
                    ParseLayers();
                    break;

                case LineRecordTypes.Net:
                    m_records.AssertMinimumFieldCount(1);
                    m_net = new Net(m_nets.Count, m_records.FieldAsString(0));
                    m_nets.Add(m_net);
                    m_subnet = null;
                    m_package = null;
                    break;

                case LineRecordTypes.Subnet:
                    ParseSubnet();
                    break;

                case LineRecordTypes.FeatureId:
                    ParseFeatureId();
                    break;

                case LineRecordTypes.Package:
                    ParsePackage();
                    break;

                case LineRecordTypes.Pin:
                    // Pins are only kept for a package, and not at all when only the netlist is
                    // wanted; a PIN before any PKG record is out of place.
                    if (m_package == null)
                        throw new OdbException(m_records.CurrentFileLocation, "PIN record outside a package");
                    if (!m_netlistOnly)
                        ParsePin();
                    break;
            }

            return true;
        }

        private void ParseLayers()
        {
            for (int i = 0; i < m_records.CurrentRecordFieldCount; i++)
            {
                string name = m_records.FieldAsString(i);
                m_layerNames.Add(name);
                if (m_layers.Any() && !m_layers.Contains(name))
                {
                    m_warnings.OnNext(new Warning(m_records.CurrentFileLocation, $"Layer '{name}' in the EDA data is not in the matrix"));
                }
            }
        }

        private void ParseSubnet()
        {
            if (m_net == null)
                throw new OdbException(m_records.CurrentFileLocation, "SNT record outside a net");

            m_records.AssertMinimumFieldCount(1);
            string kind = m_records.FieldAsString(0);
            switch (kind)
            {
                case "TOP":
                    m_records.AssertMinimumFieldCount(4);
                    m_subnet = new Subnet(SubnetType.Toeprint)
                    {
                        IsBottom = m_records.FieldAsChar(1) == (byte)'B',
                        ComponentNum = m_records.FieldAsInt(2),
                        ToeprintNum = m_records.FieldAsInt(3),
                    };
                    break;
                case "TRC":
                    m_subnet = new Subnet(SubnetType.Trace);
                    break;
                case "VIA":
                    m_subnet = new Subnet(SubnetType.Via);
                    break;
                case "PLN":
                    m_subnet = new Subnet(SubnetType.Plane);
                    break;
                default:
                    throw new OdbException(m_records.CurrentFileLocation, $"Invalid subnet type: '{kind}'");
            }
            m_net.Add(m_subnet);
        }

        private void ParseFeatureId()
        {
            if (m_subnet == null)
                throw new OdbException(m_records.CurrentFileLocation, "FID record outside a subnet");

            m_records.AssertMinimumFieldCount(3);
            int layer = m_records.FieldAsInt(1);
            int feature = m_records.FieldAsInt(2);
            if (layer < 0 || layer >= m_layerNames.Count)
                throw new OdbException(m_records.CurrentFileLocation, $"Invalid layer number: {layer}");

            m_subnet.Add(new FeatureRef((char)m_records.FieldAsChar(0), layer, feature));
        }

        private void ParsePackage()
        {
            m_records.AssertMinimumFieldCount(6);
            var lowerLeft = m_records.ParsePoint(2);
            var upperRight = m_records.ParsePoint(4);
            m_package = new Package(
                m_records.FieldAsString(0),
                m_records.FieldAsFloatInMm(1),
                RectangleF.FromLTRB(lowerLeft.X, lowerLeft.Y, upperRight.X, upperRight.Y));
            m_packages.Add(m_package);
            m_net = null;
            m_subnet = null;
        }

        private void ParsePin()
        {
            m_records.AssertMinimumFieldCount(5);
            m_package.Add(new PackagePin(
                m_records.FieldAsString(0),
                (char)m_records.FieldAsChar(1),
                m_records.ParsePoint(2),
                m_records.FieldAsFloatInMm(4)));
        }
    }
}
