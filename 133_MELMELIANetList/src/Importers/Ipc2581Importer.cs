/*
 * Builds a board net list and BOM from an IPC-2581 XML file using a forward-only XmlReader.
 * ParseXml walks a fixed path: the IPC-2581 root, then its Content element, where the StepListRef
 * text becomes the name prefix, then Ecad, CadData and a Step. The Step's Package, Component and
 * LogicalNet children feed the parse helpers, and every other child is skipped. Each helper must
 * leave the reader just past its element so the Step loop lands on the next sibling. The two
 * dictionaries filled during the Step pass are used only afterwards, to add unconnected pins and
 * to drop pinless components.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class Ipc2581Importer : NetListParserBase
    {
        /// <summary>
        /// Prefix read from StepListRef. It stays null when that element is absent, and
        /// RemoveStepPrefix then returns names unchanged.
        /// </summary>
        string m_stepPrefix;

        /// <summary>
        /// Packages keyed by prefix-stripped name, each holding its pin names. Only packages with
        /// at least one Pin child are stored, and a repeated name overwrites the earlier entry.
        /// </summary>
        readonly Dictionary<string, Package> m_packages = new Dictionary<string, Package>();

        /// <summary>
        /// Maps each component reference to its package name as read from Component elements. After
        /// parsing, AddNotConnectedPins uses it to find the package's full pin list.
        /// </summary>
        readonly Dictionary<string, string> m_componentPackages = new Dictionary<string, string>();

        public override string FormatDescription => "IPC-2581";

        public override bool IsBomCapable => true;

        static XmlReader OpenFile(IIoContext ioContext, string filename)
        {
            // Ignoring whitespace, comments and processing instructions keeps those nodes away
            // from the element loops below. CloseInput lets disposing the reader close the stream.
            return IoHelpers.WrapIoExceptions(() =>
            {
                XmlReaderSettings settings = new XmlReaderSettings
                {
                    IgnoreWhitespace = true,
                    IgnoreComments = true,
                    IgnoreProcessingInstructions = true,
                    CloseInput = true
                };
                Stream input = ioContext.Open(filename, FileMode.Open, FileAccess.Read, OpenOptions.ShareRead | OpenOptions.ShareWrite);
                // If XmlReader.Create throws, no reader owns the stream yet, so it is closed here
                // before the exception is rethrown.
                try
                {
                    return XmlReader.Create(input, settings);
                }
                catch
                {
                    input.Close();
                    throw;
                }
            });
        }


        /// <summary>
        /// This order is required. The prefix must be known before any attribute is stripped, and
        /// both post-passes need every package, component and net already read. AddNotConnectedPins
        /// runs before RemovePinlessComponents so that components gaining only unconnected pins are
        /// kept.
        /// </summary>
        void ParseXml(XmlReader xml)
        {
            MoveToRootElement(xml);
            MoveToChildElement(xml, "Content");
            m_stepPrefix = ReadStepPrefixFromContentElement(xml);
            MoveToStepElement(xml);
            ParseStepElements(xml);
            AddNotConnectedPins();
            RemovePinlessComponents();
        }

        static string ReadStepPrefixFromContentElement(XmlReader xml)
        {
            // ReadElementContentAsString also moves past the StepListRef end tag. The remaining
            // Content children are then skipped.
            if (xml.ReadToDescendant("StepListRef"))
            {
                var res = xml.ReadElementContentAsString();
                MoveToEndOfParentElement(xml, "Content");
                return res;
            }
            return null;
        }


        /// <summary>
        /// Throws a ParseException if Ecad, CadData or a Step descendant is missing. On success the
        /// reader sits on the Step start tag.
        /// </summary>
        static void MoveToStepElement(XmlReader xml)
        {
            if (!xml.ReadToNextSibling("Ecad"))
            {
                throw new ParseException("Ecad element not found");
            }
            MoveToChildElement(xml, "CadData");
            if (!xml.ReadToDescendant("Step"))
            {
                throw new ParseException("Failed to find 'Step' element inside 'CadData'");
            }
        }


        /// <summary>
        /// Read steps onto the Step's first child. Each branch consumes a whole child element, so
        /// the first end tag met at this level is the Step's own. Any other non-element node, such
        /// as text, is rejected.
        /// </summary>
        void ParseStepElements(XmlReader xml)
        {
            xml.Read();
            while (true)
            {
                if (xml.NodeType == XmlNodeType.EndElement)
                {
                    return;
                }
                if (xml.NodeType != XmlNodeType.Element)
                {
                    throw new ParseException("Unexpected content");
                }
                switch (xml.Name)
                {
                    case "Package":
                        ParsePackage(xml);
                        break;
                    case "Component":
                        ParseComponent(xml);
                        break;
                    case "LogicalNet":
                        ParseNet(xml);
                        break;
                    default:
                        xml.Skip();
                        break;
                }
            }
        }


        void ParsePackage(XmlReader xml)
        {
            // A package without a name is skipped entirely, and its pins are never recorded.
            var name = RemoveStepPrefix(xml.GetAttribute("name"));
            if (name == null)
            {
                xml.Skip();
                return;
            }

            var package = new Package(name);
            // The callback only reads an attribute and leaves the reader on the Pin element, which
            // lets EnumerateChildElements move on to the next sibling.
            var containsPins = EnumerateChildElements(xml, "Pin", () =>
            {
                var pinName = xml.GetAttribute("name");
                if (pinName == null)
                {
                    throw new ParseException("Pin without a name");
                }
                package.Pins.Add(pinName);
            });

            // EnumerateChildElements returns true only after at least one Pin was handled. Pinless
            // packages therefore leave no entry, and their components get no unconnected pins.
            if (containsPins)
            {
                m_packages[name] = package;
            }
        }


        void ParseComponent(XmlReader xml)
        {
            // The finally block moves the reader past the Component element on every path,
            // including the early return and any exception.
            try
            {
                var compRef = RemoveStepPrefix(xml.GetAttribute("refDes"));
                var packageRef = RemoveStepPrefix(xml.GetAttribute("packageRef"));

                // Components missing either a reference or a package reference are ignored: they
                // reach neither the board nor the BOM.
                if (compRef == null || packageRef == null)
                {
                    return;
                }

                // The part attribute, which may be null, is stored as both the BOM description and
                // the part number.
                var desc = xml.GetAttribute("part");

                // Registers the reference on the board. The returned component is not needed here.
                GetComponent(compRef);

                var bomDataBuilder = new ComponentBomData.Builder();
                bomDataBuilder.Set(BomField.Description, desc);
                bomDataBuilder.Set(BomField.PartNumber, desc);

                BomBuilder.Add(compRef, bomDataBuilder.Build());

                m_componentPackages[compRef] = packageRef;
            }
            finally
            {
                xml.Skip();
            }
        }


        void ParseNet(XmlReader xml)
        {
            var netName = RemoveStepPrefix(xml.GetAttribute("name"));
            if (netName == null)
            {
                xml.Skip();
                return;
            }

            // Read moves onto the first child. That child must be a LogicalNetPin or a PinRef, and
            // its name fixes which element name is collected for the rest of the net.
            if (!xml.Read())
            {
                return;
            }

            string childElementName;

            if (xml.NodeType != XmlNodeType.Element ||
                (xml.Name != "LogicalNetPin" && xml.Name != "PinRef"))
            {
                throw new ParseException("Unexpected content");
            }

            childElementName = xml.Name;

            var net = GetNet(netName);

            // First pin
            CreatePin(xml, net);

            // EnumerateChildElements begins with a Read that steps off the first pin. This lands
            // on the next sibling only because pin elements have no children. For a single-pin net
            // the reader reaches the LogicalNet end tag, which the helper's finally block
            // consumes.
            EnumerateChildElements(xml, childElementName, () => { CreatePin(xml, net); });
        }

        void CreatePin(XmlReader xml, NCNet net)
        {
            // Both attributes are prefix-stripped. A pin missing either one aborts the import with
            // a ParseException.
            var compRef = RemoveStepPrefix(xml.GetAttribute("componentRef"));
            var pinName = RemoveStepPrefix(xml.GetAttribute("pin"));

            if (pinName == null)
            {
                throw new ParseException("Net without a pin specified");
            }
            if (compRef == null)
            {
                throw new ParseException("Net without a component specified");
            }

            CreatePin(net, compRef, pinName);
        }

        void AddNotConnectedPins()
        {
            foreach (var component in Board.Components)
            {
                // A component added only through a net pin has no recorded package, so it gets no
                // unconnected pins.
                if (!m_componentPackages.TryGetValue(component.Reference, out var packageName))
                {
                    continue;
                }
                // A package name with no stored package, whether unknown or pinless, adds nothing.
                if (m_packages.TryGetValue(packageName, out var package))
                {
                    // Except yields each package pin that no net connected, once. For example,
                    // package pins 1, 2 and 3 with only pin 1 on a net adds 2 and 3 as
                    // not-connected pins.
                    var notConnected = package.Pins.Except(component.Pins.Select(p => p.PinNum));
                    foreach (var pinNum in notConnected)
                    {
                        component.AddNotConnectedPin(new NCPin(pinNum));
                    }
                }
            }
        }

        void RemovePinlessComponents()
        {
            // The list is materialized first so components can be removed from Board during the
            // loop. Any component still without pins after AddNotConnectedPins is dropped.
            var cs = Board.Components.Where(c => c.Pins.Count == 0).ToList();
            foreach (var c in cs)
            {
                Board.RemoveComponent(c.Reference);
            }
        }

        static void MoveToEndOfParentElement(XmlReader xml, string elementName)
        {
            // Loops until it reaches any end tag or a node with the given name. Along the way it
            // skips whole sibling elements and moves from attribute nodes back to their element.
            while (xml.NodeType != XmlNodeType.EndElement && xml.Name != elementName)
            {
                if (xml.NodeType == XmlNodeType.Element)
                {
                    xml.Skip();
                }
                else if (xml.NodeType == XmlNodeType.Attribute)
                {
                    xml.MoveToElement();
                }
                else
                {
                    xml.Read();
                }
            }
        }

        static void MoveToRootElement(XmlReader xml)
        {
            // The first element in the document must be named IPC-2581. A document with no
            // elements and one with a different root give different ParseException messages.
            var name = MoveToNextElement(xml);
            if (name == "IPC-2581")
            {
                return;
            }
            if (name == null)
            {
                throw new ParseException("Root element not found");
            }
            throw new ParseException("Unexpected root element '" + name + "'");
        }

        static void MoveToChildElement(XmlReader xml, string name)
        {
            // The parent name is captured before the reader moves, because afterwards Name refers
            // to another node.
            var parentName = xml.Name;
            if (!TryMoveToChildElement(xml, name))
            {
                throw new ParseException("Failed to find '" + name + "' element inside '" + parentName + "'");
            }
        }


        static bool TryMoveToChildElement(XmlReader xml, string name)
        {
            // Read enters the current element's first child, and if that is not the wanted element
            // the search continues among its siblings. Returns false at end of input or when no
            // sibling matches.
            if (!xml.Read())
            {
                return false;
            }
            if (xml.NodeType == XmlNodeType.Element && xml.Name == name)
            {
                return true;
            }
            return xml.ReadToNextSibling(name);
        }


        bool EnumerateChildElements(XmlReader xml, string childElementName, Action action)
        {
            // This Read advances off the node the caller is on: the parent element, or in ParseNet
            // the first pin.
            if (!xml.Read())
            {
                return false;
            }

            try
            {
                // If the first child has a different name, a matching sibling is searched for. A
                // failed search leaves the reader on the parent's end tag, which the finally block
                // consumes.
                if (xml.NodeType == XmlNodeType.Element && xml.Name != childElementName && !xml.ReadToNextSibling(childElementName))
                {
                    return false;
                }
                if (xml.NodeType == XmlNodeType.EndElement)
                {
                    return false;
                }
                if (xml.NodeType != XmlNodeType.Element)
                {
                    throw new ParseException("Unexpected content");
                }

                // Reaching this loop guarantees the action runs at least once, so a true result
                // always means one or more matching children were processed.
                do
                {
                    action();
                } while (xml.ReadToNextSibling(childElementName));
            }
            finally
            {
                // Consuming the parent's end tag here leaves the reader on the node after the
                // parent, ready for the caller's next sibling.
                if (xml.NodeType == XmlNodeType.EndElement)
                {
                    xml.ReadEndElement();
                }
            }

            return true;
        }

        static string MoveToNextElement(XmlReader xml)
        {
            // Returns the name of the next start tag, or null at end of input.
            while (xml.Read())
            {
                if (xml.NodeType == XmlNodeType.Element)
                {
                    return xml.Name;
                }
            }
            return null;
        }

        string RemoveStepPrefix(string name)
        {
            // Strips a leading prefix plus colon, but only when at least one character would
            // remain. For example, with prefix "B1", "B1:U3" becomes "U3", while "U3" and "B1:"
            // stay unchanged. A null name passes through.
            if (m_stepPrefix != null && name != null && name.Length > m_stepPrefix.Length + 1)
            {
                if (name.StartsWith(m_stepPrefix) && name[m_stepPrefix.Length] == ':')
                {
                    return name.Substring(m_stepPrefix.Length + 1);
                }
                else
                {
                    return name;
                }
            }
            return name;
        }

        /// <summary>
        /// Copies of this struct share one Pins list instance.
        /// </summary>
        struct Package
        {
            public string Name { get; }

            public List<string> Pins { get; }

            public Package(string name)
            {
                Name = name;
                Pins = new List<string>();
            }

            public override string ToString()
            {
                return $"{Name}: {Pins.Count} pins";
            }
        }
    }
}
