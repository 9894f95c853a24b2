/*
 * Report classes that read assembly data from an XML file path or a loaded XmlDocument, produce a
 * report file and expose its location through FilePath. The base constructors create the ReaderXML
 * and then call the abstract Action, so each subclass does all its work during construction. An
 * exception from Action is shown to the user in a message box instead of being thrown. In that
 * case FilePath stays null unless Action had already set it.
 */
using System;
using System.Xml;
using Melnotro.Controls.Wpf.Dialogs;
using System.Windows;
using MessageBox = Melnotro.Controls.Wpf.Dialogs.MessageBox;

using SpaceXML;
using SpisokSpace;
using ExcelSpace;
using ConstantSpace;

namespace Reports
{
    public abstract class Report
    {
        protected string source_path;
        protected ReaderXML reader_xml;
        protected string destination_path;
        protected XmlDocument xDoc;

        protected abstract void Action();

        public string FilePath { get { return destination_path; } }

        /// <summary>
        /// Empty and not virtual, so subclasses cannot hook into it.
        /// </summary>
        protected void Initialization() { }

        public Report(string xml_path)
        {
            source_path = xml_path;
            Initialization();
            // The reader is created outside the try, so a failure to read the XML reaches the
            // caller instead of the message box.
            reader_xml = new ReaderXML(source_path);
            try { Action(); }
            catch (Exception e)
            {
                MessageBox.Show("Ошибка записи файла отчета!", e.Message, MessageBoxImage.Error);
            }
        }

        public Report(XmlDocument xDoc, string projectPath)
        {
            this.xDoc = xDoc;
            source_path = projectPath;
            Initialization();
            reader_xml = new ReaderXML(this.xDoc);
            try { Action(); }
            catch (Exception e)
            {
                MessageBox.Show("Ошибка записи файла отчета!", e.Message, MessageBoxImage.Error);
            }
        }
    }



    public class SpecificationReport : Report
    {
        private SP[] specification;
        private Positions positions;
        public Positions Positions { get { return positions; } }

        protected override void Action()
        {
            // Resets the shared static counter before the SP objects are built, so a previous
            // report's value is not carried into this one.
            Constants.position = 0;
            // A second SP section for the EM sets is built only when the first EM variant has
            // elements; otherwise the array holds the configurations alone.
            if ((reader_xml.VariantsEM[0] as Spisok).elements.Count > 0)
            {
                specification = new SP[2];
                specification[0] = new SP(reader_xml.Variants); // конфигурации
                specification[1] = new SP(reader_xml.VariantsEM); // комплекты ЭМ
            }
            else
            {
                specification = new SP[1];
                specification[0] = new SP(reader_xml.Variants); // только конфигурации
            }

            ExcelSpecification excelobj = new ExcelSpecification(source_path, specification, reader_xml.Variants[0].Properties);
            this.destination_path = excelobj.ExcelPath;

            // Positions reads only specification[0], the configurations.
            positions = new Positions(specification);
            // Empties the shared standard groups after the file is written, so they start empty
            // for the next report.
            Constants.standart_groups.Clear();
        }

        public SpecificationReport(string xml_path) : base(xml_path) { }

        public SpecificationReport(XmlDocument xDoc, string projectPath) : base(xDoc, projectPath) { }
    }

    public class PerechenReport : Report
    {
        private PerechenRoot root;

        protected override void Action()
        {
            root = new PerechenRoot(reader_xml.Variants);
            ExcelPerechen excelobj = new ExcelPerechen(source_path, root.razdels, reader_xml.Variants[0].Properties);
            this.destination_path = excelobj.ExcelPath;
        }

        public PerechenReport(string xml_path) : base(xml_path) { }

        public PerechenReport(XmlDocument xDoc, string projectPath) : base(xDoc, projectPath) { }
    }

    public class VedomostReport : Report
    {
        protected override void Action()
        {
            VedomostX vedomost = new VedomostX(reader_xml.Variants, source_path);
            this.destination_path = vedomost.FilePath;
        }

        public VedomostReport(string xml_path) : base(xml_path) { }

        public VedomostReport(XmlDocument xDoc, string projectPath) : base(xDoc, projectPath) { }

    }
}
