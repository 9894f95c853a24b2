/*
 * Builds an XML tree that describes a project and its variants, then copies the tree into an
 * XmlDocument exposed through DocumentXML. The base constructor calls Initialization first, which
 * stores the variants and project path and derives the output path. Write then builds a
 * transactions/transaction/document skeleton stamped with the current time. For each non-null
 * variant it adds a configuration holding that variant's name–value properties and a references
 * list with one document per element row. Element rows are string arrays whose cells are located
 * by the position of each tag name in XMLConstants.tags_attributes. Save converts the finished
 * tree into the XmlDocument.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace FileWriterSpace {
    using ConstantSpace;
    using SpisokSpace;
    public class XMLWriter : FileWriter {
        /// <summary>
        /// Field initializers run before the base constructor, so this element exists when Write
        /// starts, but Write replaces it entirely.
        /// </summary>
        XElement xml = new XElement("xml");
        Encoding utf8 = Encoding.GetEncoding("utf-8");
        Encoding windows1251 = Encoding.GetEncoding(1251);
        string path_asm;
        /// <summary>
        /// Stays null until Save runs; because the base constructor calls Save, it is populated
        /// once construction finishes.
        /// </summary>
        XmlDocument xDoc;
        public XmlDocument DocumentXML {
            get {
                return xDoc;
            }
        }
        /// <summary>
        /// Builds the full tree from variants and path_asm, so it depends on Initialization having
        /// run first. Each element row becomes a document/configuration pair whose attribute set
        /// depends on the row's section and on which cells are non-empty.
        /// </summary>
        protected override void Write() {
            // The date is written month first with dot separators and the time in 24-hour form;
            // the document element carries the full path and the file name taken from it.
            xml = new XElement("xml", new XElement("transactions", new XElement("transaction",
                            new XAttribute("Date", DateTime.Now.ToString("MM.dd.yyyy")),
                            new XAttribute("Time", DateTime.Now.ToString("HH:mm:ss")),
                            new XElement("document",
                            new XAttribute("Project_Path", path_asm),
                            new XAttribute("Project_Name", System.IO.Path.GetFileName(path_asm)))
                            )));
            // Walks back down to the document element just created, because the variant
            // configurations are appended under it.
            XElement document = xml.Element("transactions").Element("transaction").Element("document");
            XElement configuration = null;
            string[,] properties;
            // Null array slots are skipped without output, so the number of configurations equals
            // the number of non-null variants.
            for (int i = 0; i < variants.Length; i++) {
                if (variants[i] != null) {
                    properties = variants[i].Properties;
                    configuration = new XElement("configuration", new XAttribute("name", variants[i].Name)); ;
                    // The XML comment with the variant name is placed immediately before its
                    // configuration element.
                    document.Add(new XComment(variants[i].Name), configuration);
                    // Properties is read as a two-column table: column 0 holds the attribute name
                    // and column 1 its value. GetLength(0) gives the row count, and XAttribute
                    // throws if a name or value is null.
                    for (int j = 0; j < properties.GetLength(0); j++) {
                        XElement attribute = new XElement("attribute", new XAttribute("name", properties[j, 0]), new XAttribute("value", properties[j, 1]));
                        configuration.Add(attribute);
                    }
                    XElement references = new XElement("references");
                    System.Collections.Generic.List<string[]> elements;
                    // Each string array is one element row indexed by tag position. Every
                    // Array.IndexOf lookup below needs the tag to exist in tags_attributes, or the
                    // index is -1 and access throws.
                    elements = variants[i].elements;
                    for (int j = 0; j < elements.Count; j++) {
                        XElement attribute = null;
                        // The UniqueID cell is used twice: as the document's AD_ID and as the
                        // configuration name.
                        XElement doc = new XElement("document", new XAttribute("AD_ID", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")]));
                        XElement config = new XElement("configuration", new XAttribute("name", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")]));
                        // All candidate attribute elements are built up front for every row, so
                        // every looked-up cell must be non-null even if its element is never
                        // added.
                        attribute = new XElement("attribute", new XAttribute("name", "Наименование"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Наименование")]));
                        XElement decimalNumber = new XElement("attribute", new XAttribute("name", "Part Number"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Part Number")]));
                        XElement textDesignator = new XElement("attribute", new XAttribute("name", "Обозначение"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Обозначение")]));
                        XElement DM_physicalDesignator = new XElement("attribute", new XAttribute("name", "DM_PhysicalDesignator"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")]));
                        XElement Footprint = new XElement("attribute", new XAttribute("name", "Footprint"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Footprint")]));
                        XElement fitted = new XElement("attribute", new XAttribute("name", "Fitted"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Fitted")]));
                        XElement section = new XElement("attribute", new XAttribute("name", "Раздел_Сп"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")]));
                        XElement format = new XElement("attribute", new XAttribute("name", "Формат"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Формат")]));
                        XElement codeDocument = new XElement("attribute", new XAttribute("name", "Код_документа"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Код_документа")]));
                        XElement note = new XElement("attribute", new XAttribute("name", "Примечание"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Примечание")]));
                        XElement layer = new XElement("attribute", new XAttribute("name", "Layer"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Layer")]));
                        XElement X = new XElement("attribute", new XAttribute("name", "X"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "X")]));
                        XElement Y = new XElement("attribute", new XAttribute("name", "Y"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Y")]));
                        XElement Z = new XElement("attribute", new XAttribute("name", "Z"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Z")]));
                        XElement rotation = new XElement("attribute", new XAttribute("name", "Rotation"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Rotation")]));
                        XElement Vpr_prim = new XElement("attribute", new XAttribute("name", "Перв.Примен."), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Перв.Примен.")]));
                        XElement position = new XElement("attribute", new XAttribute("name", "Позиция"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Позиция")]));
                        XElement standartDoc = new XElement("attribute", new XAttribute("name", "StandartDoc"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "StandartDoc")]));
                        XElement manufacturer = new XElement("attribute", new XAttribute("name", "Manufacturer"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Manufacturer")]));
                        XElement manufacturerCountry = new XElement("attribute", new XAttribute("name", "ManufacturerCountry"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "ManufacturerCountry")]));
                        XElement productCode = new XElement("attribute", new XAttribute("name", "ProductCode"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "ProductCode")]));
                        XElement quantity = new XElement("attribute", new XAttribute("name", "Количество"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Количество")]));
                        // The name, Fitted and section attributes are always added, and always
                        // first, in this order.
                        config.Add(attribute, fitted, section);
                        string section_value = elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")];
                        // The section value decides which identifying fields follow. For example,
                        // "Прочие изделия" adds only Part Number, "Детали" adds only Обозначение,
                        // and "Документация" adds Код_документа then Обозначение. A section not
                        // listed adds nothing here.
                        switch (section_value) {
                            case "Документация":
                            case "Документация ЭМ":
                                config.Add(codeDocument);
                                config.Add(textDesignator);
                                break;
                            case "Сборочные единицы":
                            case "Сборочные единицы ЭМ":
                                config.Add(textDesignator);
                                break;
                            case "Детали":
                            case "Детали ЭМ":
                                config.Add(textDesignator);
                                break;
                            case "Прочие изделия":
                            case "Прочие изделия ЭМ":
                                config.Add(decimalNumber);
                                break;
                            case "Комплекты":
                            case "Комплекты ЭМ":
                                config.Add(codeDocument);
                                config.Add(textDesignator);
                                break;
                            case "Материалы":
                            case "Материалы ЭМ":
                                // The unit cell is prefixed to the note and written back into the
                                // row itself, so the caller's list keeps the change. For example,
                                // unit "kg" with note "spare" becomes "kg; spare", and with an
                                // empty note it becomes "kg".
                                if (elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Примечание")].Equals("")) {
                                    elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Примечание")] = elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Ед.изм.")];
                                } else {
                                    elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Примечание")] = elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Ед.изм.")] + "; " +
                                        elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Примечание")];
                                }
                                // The note element is rebuilt because the one created above
                                // captured the value before the prefix was added.
                                note = new XElement("attribute", new XAttribute("name", "Примечание"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Примечание")]));
                                // Quantity is emitted only for material rows; other sections never
                                // get it.
                                config.Add(quantity);
                                break;
                        }
                        // Scans every column in tags_attributes order, so the optional attributes
                        // appear in column order, each only when its cell is non-empty. Each row
                        // must be at least as long as tags_attributes. Tags not listed in the
                        // switch, including those already added above, are ignored here.
                        for (int k = 0; k < XMLConstants.tags_attributes.Length; k++) {
                            if (!elements[j][k].Equals("")) {
                                switch (XMLConstants.tags_attributes[k]) {
                                    case "ManufacturerCountry":
                                        config.Add(manufacturerCountry);
                                        break;
                                    case "Manufacturer":
                                        config.Add(manufacturer);
                                        break;
                                    case "StandartDoc":
                                        config.Add(standartDoc);
                                        break;
                                    case "ProductCode":
                                        config.Add(productCode);
                                        break;
                                    case "Footprint":
                                        config.Add(Footprint);
                                        break;
                                    // For material rows the note cell now holds the unit prefix,
                                    // so it is non-empty whenever the unit was, and the rebuilt
                                    // note is added.
                                    case "Примечание":
                                        config.Add(note);
                                        break;
                                    case "Формат":
                                        config.Add(format);
                                        break;
                                    case "Layer":
                                        config.Add(layer);
                                        break;
                                    case "X":
                                        config.Add(X);
                                        break;
                                    case "Y":
                                        config.Add(Y);
                                        break;
                                    case "Z":
                                        config.Add(Z);
                                        break;
                                    case "Rotation":
                                        config.Add(rotation);
                                        break;
                                    case "Перв.Примен.":
                                        config.Add(Vpr_prim);
                                        break;
                                    // A non-empty board file name pulls in five related board
                                    // attributes unconditionally, even when their own cells are
                                    // empty.
                                    case "Board_filename":
                                        config.Add(new XElement("attribute", new XAttribute("name", "Board_filename"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Board_filename")])));
                                        config.Add(new XElement("attribute", new XAttribute("name", "Кол-во слоев"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Кол-во слоев")])));
                                        config.Add(new XElement("attribute", new XAttribute("name", "Толщина, мм"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Толщина, мм")])));
                                        config.Add(new XElement("attribute", new XAttribute("name", "BOARD_OUTLINE"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "BOARD_OUTLINE")])));
                                        config.Add(new XElement("attribute", new XAttribute("name", "BOARD_CUTOUT"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "BOARD_CUTOUT")])));
                                        config.Add(new XElement("attribute", new XAttribute("name", "DRILLED_HOLES"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "DRILLED_HOLES")])));
                                        break;
                                    case "StandOff":
                                        config.Add(new XElement("attribute", new XAttribute("name", "StandOff"), new XAttribute("value", elements[j][Array.IndexOf(XMLConstants.tags_attributes, "StandOff")])));
                                        break;
                                }
                            }
                        }
                        // Position and physical designator are appended last, after the column
                        // scan, and only when their cells are non-empty.
                        if (!elements[j][Array.IndexOf(XMLConstants.tags_attributes, "Позиция")].Equals("")) {
                            config.Add(position);
                        }
                        if (!(elements[j][Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")].Equals(""))) {
                            config.Add(DM_physicalDesignator);
                        }
                        // The references list is attached to the variant configuration only after
                        // all rows, so it follows that configuration's property attributes.
                        doc.Add(config);
                        references.Add(doc);
                    }
                    configuration.Add(references);
                }
            }
        }

        /// <summary>
        /// Receives the arguments forwarded from the base constructor. It must set variants and
        /// path_asm before Write uses them.
        /// </summary>
        protected override void Initialization(Variant[] variants, string path_asm) {
            this.variants = variants;
            this.path_asm = path_asm;
            // Puts an .xml file next to the project, keeping its base name; for example,
            // C:\proj\board.PrjPcb gives C:\proj\board.xml. OutFile returns this value.
            OutputPathFile = Path.GetDirectoryName(this.path_asm) + "\\" + Path.GetFileNameWithoutExtension(this.path_asm) + ".xml";
            utf8 = Encoding.GetEncoding("utf-8");
            windows1251 = Encoding.GetEncoding(1251);
        }
        /// <summary>
        /// Wraps the root element in an XDocument and loads it into an XmlDocument through an
        /// XmlReader; the using block disposes the reader once loading completes.
        /// </summary>
        protected override void Save() {
            XDocument _xml = new XDocument(xml);
            xDoc = new XmlDocument();
            using (var xmlReader = _xml.CreateReader()) {
                xDoc.Load(xmlReader);
            }
        }

        /// <summary>
        /// Nothing is held open after Save, so this step has no work.
        /// </summary>
        protected override void Close(){}

        /// <summary>
        /// All work happens in the base constructor, so DocumentXML and OutFile are already set
        /// when this body runs.
        /// </summary>
        public XMLWriter(Variant[] variants, string path_asm) :base(variants, path_asm) {
            
        }
    }
}
