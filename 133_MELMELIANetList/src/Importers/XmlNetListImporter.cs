/*
 * Imports an XML netlist. The root NetList element's attributes are stored. It is followed by
 * Component elements (a Reference attribute, optional Description, Value, Bom and NotConnectedPins
 * children) and Net elements (a Name attribute and Pin children with Component and Number
 * attributes). Parse runs ParseCore inside IoHelpers.WrapIoExceptions and turns XmlException and
 * IOException into ParseException. ParseCore walks the top level, and each element handler returns
 * with the reader past its own element, so the loop can continue from there. Errors raised while
 * parsing carry the current line from m_info.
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
    public class XmlNetListImporter : NetListParserBase
    {
        /// <summary>
        /// Root attribute name and value pairs, replaced by ParseCore on each parse.
        /// </summary>
        private List<(string, string)> m_attributes = new List<(string, string)>();
        /// <summary>
        /// Only set once ParseCore has created its reader. MakeParseException relies on it.
        /// </summary>
        private IXmlLineInfo m_info;

        public override string FormatDescription => "MELMELIA XML";
        public override bool IsBomCapable => true;

        public IEnumerable<(string, string)> Attributes => m_attributes;

        public override void Parse(IIoContext ioContext, string filename, NCBoard board)
        {
            // Runs before ParseCore, which opens IoContext and Filename.
            base.Parse(ioContext, filename, board);

            try
            {
                IoHelpers.WrapIoExceptions(delegate { ParseCore(); });
            }
            catch (XmlException e)
            {
                throw new ParseException(e.Message, e);
            }
            catch (IOException e)
            {
                throw new ParseException(e.Message, e);
            }
        }

        /// <summary>
        /// Reads only the root attributes, not the body. ReadAttributes returns a complete list, so
        /// the result is still usable after the reader and stream are disposed.
        /// </summary>
        protected IEnumerable<(string, string)> GetAttributesFromFile(IIoContext ioContext, string filename)
        {
            var settings = new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true };

            using (var inp = ioContext.Open(filename, FileAccess.Read, true))
            using (var reader = XmlReader.Create(inp, settings))
            {
                return ReadAttributes(reader);
            }
        }


        private static IEnumerable<(string, string)> ReadAttributes(XmlReader reader)
        {
            var attribs = new List<(string, string)>();

            // The first Read lands on the XML declaration and the second on the root element. A
            // file without a declaration therefore fails the NetList check, because the second
            // Read moves past the root.
            reader.Read();
            reader.Read();
            if (reader.Name != "NetList")
            {
                throw new XmlException(@"Expecting node, ""NetList""");
            }

            // Afterwards the reader is left on the last attribute. The caller's next Read moves
            // into the root's content.
            for (int i = 0; i < reader.AttributeCount; ++i)
            {
                reader.MoveToAttribute(i);
                attribs.Add((reader.Name, reader.Value));
            }

            return attribs;
        }

        private void ParseCore()
        {
            var settings = new XmlReaderSettings {
                IgnoreComments = true,
                IgnoreWhitespace = true,
                CheckCharacters = false // Allow through illegal characters
            };

            using (var inp = IoContext.Open(Filename, FileMode.Open, FileAccess.Read, OpenOptions.AllowLongPaths))
            using (var reader = XmlReader.Create(inp, settings))
            {
                m_info = reader as IXmlLineInfo;

                // The Read after ReadAttributes moves to the first child of NetList.
                m_attributes = ReadAttributes(reader).ToList();
                reader.Read();

                // Elements are dispatched by name. End tags, such as the root's closing tag, are
                // consumed. Any other node type, such as loose text, throws.
                while (!reader.EOF)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                        case "Component":
                            ParseComponent(reader);
                            break;
                        case "Net":
                            ParseNet(reader);
                            break;
                        default:
                            // Unknown elements are skipped along with their whole subtree.
                            reader.Skip();
                            break;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        reader.ReadEndElement();
                    }
                    else
                    {
                        throw MakeParseException("Unexpected input");
                    }
                }
            }
        }

        private void ParseComponent(XmlReader reader)
        {
            if (!reader.MoveToAttribute("Reference"))
            {
                throw MakeParseException("Missing component reference");
            }

            var cpt = GetComponent(reader.Value);

            // The builder is created only on the first BOM field, so a component with no such
            // child adds no BOM entry.
            var bomBuilder = (ComponentBomData.Builder)null;

            void ReadBomField(BomField field)
            {
                // Ensure the builder exists if anything is added.
                if (null == bomBuilder)
                {
                    bomBuilder = new ComponentBomData.Builder();
                }

                // Reads the current element's text. The loop's Skip afterwards moves to the next
                // sibling.
                bomBuilder.Add(field, reader.ReadString());
            }

            // MoveToAttribute left the reader on the Reference attribute. It must return to the
            // element before IsEmptyElement is checked.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                reader.Skip();
                return;
            }

            reader.Read();

            // Loops until the component's end tag. Elements are handled and then skipped, and
            // other nodes are stepped over one Read at a time.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                    case "Description":
                        ReadBomField(BomField.Description);
                        break;
                    case "Value":
                        ReadBomField(BomField.Value);
                        break;
                    case "Bom":
                        if (!reader.MoveToAttribute("Field"))
                        {
                            throw MakeParseException("Missing BOM field name");
                        }
                        // The Field attribute's value picks the field through BomFields.
                        ReadBomField(BomFields[reader.Value]);
                        break;
                    case "NotConnectedPins":
                        AddNotConnectedPins(cpt, reader);
                        break;
                    }

                    // Runs for every child element, recognised or not, so the next pass starts at
                    // its following sibling.
                    reader.Skip();
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes the component's closing tag, leaving the reader where ParseCore expects it.
            reader.ReadEndElement();

            if (null != bomBuilder)
            {
                BomBuilder.Add(cpt.Reference, bomBuilder.Build());
            }
        }

        private void AddNotConnectedPins(NCComponent cpt, XmlReader reader)
        {
            if (reader.IsEmptyElement)
            {
                // The caller's Skip moves past the empty element.
                return;
            }

            // Steps into the children. Pin elements are handled and anything else is skipped. The
            // method returns on the NotConnectedPins end tag, which the caller's Skip then moves
            // past.
            reader.Read();

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if ("Pin" == reader.Name)
                    {
                        AddNotConnectedPin(cpt, reader);
                    }

                    reader.Skip();
                }
                else
                {
                    reader.Read();
                }
            }
        }

        private void AddNotConnectedPin(NCComponent cpt, XmlReader reader)
        {
            var pinNumber = (string)null;

            // Every attribute is scanned, so a later Number replaces an earlier one. The reader is
            // then moved back to the element so the caller's Skip acts on the Pin.
            if (reader.MoveToFirstAttribute())
            {
                do
                {
                    if ("Number" == reader.Name)
                    {
                        pinNumber = reader.Value;
                    }
                }
                while (reader.MoveToNextAttribute());

                reader.MoveToElement();
            }

            if (null == pinNumber)
            {
                throw MakeParseException("Missing pin Number attribute on Pin");
            }

            try
            {
                CreateNotConnectedPin(cpt, pinNumber);
            }
            catch (ParseException e)
            {
                // Rewrapped so the message carries this file's current line.
                throw MakeParseException(e, e.Message);
            }
        }

        private void ParseNet(XmlReader reader)
        {
            if (!reader.MoveToAttribute("Name"))
            {
                throw MakeParseException("Missing net name");
            }

            var net = GetNet(reader.Value);

            reader.MoveToElement();

            if (reader.IsEmptyElement)
            {
                reader.Skip();
                return;
            }

            // Find all Pin elements
            if (reader.ReadToDescendant("Pin"))
            {
                do
                {
                    var cptName = (string)null;
                    var pinNum = (string)null;

                    // As with not-connected pins, a repeated attribute name keeps its last value.
                    if (reader.MoveToFirstAttribute())
                    {
                        do
                        {
                            if ("Component" == reader.Name)
                            {
                                cptName = reader.Value;
                            }
                            else if ("Number" == reader.Name)
                            {
                                pinNum = reader.Value;
                            }
                        }
                        while (reader.MoveToNextAttribute());

                        reader.MoveToElement();
                    }

                    if (null == cptName)
                    {
                        throw MakeParseException("Missing Component attribute");
                    }
                    else if (null == pinNum)
                    {
                        throw MakeParseException("Missing Pin Number attribute");
                    }
                    else
                    {
                        try
                        {
                            CreatePin(net, cptName, pinNum);
                        }
                        catch (ParseException e)
                        {
                            throw MakeParseException(e, e.Message);
                        }
                    }
                }
                while (reader.ReadToNextSibling("Pin"));
            }

            // When the Pin search ends, the reader is usually on the Net end tag already. Any
            // other node is skipped until an end tag or a node named Net.
            while (reader.NodeType != XmlNodeType.EndElement && reader.Name != "Net")
            {
                reader.Skip();
            }

            // Consumes the closing Net tag so the top-level loop continues with the next sibling.
            reader.ReadEndElement();
        }

        private ParseException MakeParseException(string message)
        {
            return MakeParseException(null, message);
        }

        private ParseException MakeParseException(Exception inner, string message)
        {
            // The line number from the reader is cast to uint for FileLocation.
            return new ParseException(new FileLocation(Filename, (uint)m_info.LineNumber), message, inner);
        }
    }
}
