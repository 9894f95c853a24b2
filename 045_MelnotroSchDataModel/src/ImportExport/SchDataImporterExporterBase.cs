/*
 * Shared base for the schematic importers and exporters. It validates and holds the document, file
 * name, serializer and optional event handler, and looks up the file format for the version that
 * the subclass reports. Run records the document's data format. The status helpers scale progress
 * so the handler sees about ten steps.
 */
using System;
using Melnotro.Sch.DataModel.FileFormats;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.ImportExport
{
    public abstract class SchDataImporterExporterBase
    {
        private readonly ISchDataSerializer serializer;
        private readonly ISchDataDocument document;
        private int divider;

        protected IDataModelEventHandler EventHandler { get; }

        protected IFileFormat FileFormat { get; }

        protected string FileName { get; }

        protected abstract TFileFormatVersion GetVersion();

        protected ISchDataSerializer Serializer
        {
            get { return serializer; }
        }

        protected ISchDataDocument Document
        {
            get { return document; }
        }

        public SchDataImporterExporterBase(ISchDataDocument document, string fileName, ISchDataSerializer serializer, IDataModelEventHandler eventHandler)
        {
            // An empty file name also raises ArgumentNullException. The document is not checked.
            if(string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }
            if(serializer == null)
            {
                throw new ArgumentNullException("serializer");
            }

            this.document = document;
            this.FileName = fileName;
            this.serializer = serializer;
            this.EventHandler = eventHandler;
            // GetVersion is called during construction, before any subclass constructor body has
            // run.
            this.FileFormat = SchDataModel.Instance.GetFileFormat(GetVersion());
        }  
      
        public virtual void Run()
        {
            document.SetDataFormat(FileFormatUtils.GetDataFormatByParameters(serializer.GetSerializerType(), GetVersion()));
        }

        protected void InitializeStatus(string info, int totalCount)
        {
            // Example: 250 items give a divider of 25 and 10 steps. 9 items give a divider of 0,
            // raised to 1, so 9 steps. 0 items give 0 steps.
            divider = totalCount/10;
            if(divider == 0)
            {
                divider = 1;
            }
            // The event handler is optional; without one, status calls do nothing.
            if(EventHandler != null)
            {
                EventHandler.InitializeStatus(info, totalCount/divider);
            }
        }

        protected void UpdateStatus(int argIncrement = 1)
        {
        }

        protected void FinalizeStatus()
        {
            if(EventHandler != null)
            {
                EventHandler.FinalizeStatus();
            }
        }
    }
}
