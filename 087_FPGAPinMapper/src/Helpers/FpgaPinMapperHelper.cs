/*
 * Writes a pin report table into a PinInfo document and links each placed schematic part of a
 * component to that document through implementations of the FpgaPinInfo model type.
 * SavePinReportDataToPinInfoDocument is the entry point: it resolves the project and its unified
 * data model, then either clears the parts' implementations (null data) or picks a document and
 * rewrites it. The document is the first openable one already referenced by the component's
 * implementations, or a new one created under a "Pin Files" folder. The file name of that document
 * is then set on the implementations of every placed part, with each schematic edit enclosed
 * between robot-manager broadcasts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Interfaces;
using DXP;
using FPGA.PinMapper.Helpers.Sch;
using FPGA.PinMapper.Infrastructure;
using RT_ClientServerInterface;
using RT_CommonInterfaces;
using Rt_Schematic;
using Rt_UnifiedDataModel;
using RT_Workspace;
using Rt_PinInfo.Interfaces;
using Model = FPGA.PinMapper.Model;
using IComponentInfo = Rt_PinInfo.Interfaces.IComponentInfo;

namespace FPGA.PinMapper.Helpers
{
#region FpgaPinMapperHelper
    internal static class FpgaPinMapperHelper
    {
        /// <summary>
        /// Model type name that marks a schematic implementation as an FPGA pin info link; it is
        /// compared without regard to case when implementations are filtered.
        /// </summary>
        public const string FpgaPinInfoModelTypeName = "FpgaPinInfo";

        //--------------------------------------------------------------------
        #region WorkSpace

        static IWorkspace Workspace
        {
            get { return EdpHelper.Workspace; }
        }

        #endregion

        //--------------------------------------------------------------------
        #region Client

        private static IClient Client
        {
            get { return DxpHelper.Client; }
        }

        #endregion

        //--------------------------------------------------------------------
        #region PinInfo documents

        private static string PinInfoDocKind
        {
            get { return "PinInfo"; }
        }

        /// <summary>
        /// Returns the project's logical documents of the PinInfo kind.
        /// </summary>
        private static IEnumerable<IDocument> GetPinInfoDmDocuments(this IProject project)
        {
            return project.LogicalDocuments(PinInfoDocKind);
        }

        internal static IServerDocument GetServerDocument(string documentPath)
        {
            // With no client there is no way to look up or open documents, so callers get null.
            if (Client == null)
                return null;

            // An already open document is reused; only otherwise is the file opened, hidden, with
            // a kind derived from its path.
            IServerDocument serverDocument = Client.GetDocumentByPath(documentPath);
            if (serverDocument != null)
                return serverDocument;

            string kind = Client.GetDocumentKindFromDocumentPath(documentPath);
            return Client.OpenDocumentShowOrHide(kind, documentPath, false);
        }

        internal static IPinInfoDocument GetPinInfoDocument(string documentPath)
        {
            // Null when the path does not open a document that implements the pin info server
            // interface.
            IPinInfoServerDocument pinInfoSerDoc = GetServerDocument(documentPath) as IPinInfoServerDocument;
            return pinInfoSerDoc == null ? null : pinInfoSerDoc.GetData();
        }

        internal static IEnumerable<IComponentInfo> GetComponentInfos(this IPinInfoDocument document)
        {
            // Lazily reads component infos by index from 0 to the count taken once at the start;
            // removing infos while enumerating would shift these indexes.
            int count = document.GetComponentInfoCount();
            for (int i = 0; i < count; i++)
                yield return document.GetComponentInfo(i);
        }

        private static IServerDocument CreatePinInfoServerDocument(IProject project,
                                                                   Model.Component component)
        {
            // Create new documentation
            string dir = Path.GetDirectoryName(project.DM_ProjectFullPath());
            // A project that has never been saved has no directory, so there is nowhere to put the
            // "Pin Files" folder and nothing is created.
            if (String.IsNullOrEmpty(dir))
            {
                Messages.ProjectMustBeSavedBeforeError();
                return null;
            }

            string pinFilesDir = Path.Combine(dir, "Pin Files");
            if (!Directory.Exists(pinFilesDir))
                Directory.CreateDirectory(pinFilesDir);

            // The workspace creates the document and it is added to the project at the path the
            // workspace returned; it is moved into "Pin Files" only by the save below.
            string docPath = Workspace.DM_CreateNewDocumentWithoutUsingTemplate(PinInfoDocKind);
            project.DM_AddSourceDocument(docPath);

            IServerDocument serverDocument = Client.OpenDocument(PinInfoDocKind, docPath);

            //file name
            string docFile = Path.GetFileNameWithoutExtension(docPath);
            // The component comment becomes the file name, with each invalid file name character
            // replaced, so "A/B" becomes "A_B"; without a comment the generated name is kept.
            if (!String.IsNullOrEmpty(component.Comment))
            {
                docFile = component.Comment;
                foreach (char c in Path.GetInvalidFileNameChars())
                    docFile = docFile.Replace(c, '_');
            }
            string ext = Path.GetExtension(docPath);
            docPath = Path.Combine(pinFilesDir, docFile + ext);

            //uniqueness of the file name
            int i = 0;
            // A counter is appended until the name is free, so with "Name.ext" and "Name (1).ext"
            // present the result is "Name (2).ext".
            while (File.Exists(docPath))
            {
                i++;
                docPath = Path.Combine(pinFilesDir, String.Format("{0} ({1})", docFile, i) + ext);
            }

            //save the document as file
            serverDocument.SetFileName(docPath);
            // Saving under the new file name writes the document to disk at the chosen path.
            serverDocument.DoFileSave(PinInfoDocKind);

            return serverDocument;
        }

        #endregion

        //--------------------------------------------------------------------
        #region FPGA PinInfo implementations

        internal static IEnumerable<ISch_Implementation> GetFpgaPinInfoImplementations(this ISch_Component sch_component)
        {
            // Filters the component's first-level implementations by this model type name.
            return sch_component.GetImplementations(FpgaPinInfoModelTypeName);
        }

        //--------------------------------------------------------------------
        private static void ClearDataModels(this Model.Part part,
                                            ISch_Component sch_component,
                                            IUnifiedDataModel unifiedDataModel)
        {
            // Schematic objects are resolved from the part's handles and buffered with ToArray
            // before any is removed from the component; afterwards the model part's list is
            // emptied as well.
            foreach (ISch_Implementation schImpl in
                    part.Implementations.Select(i => unifiedDataModel.GetSchObject<ISch_Implementation>(i.Handle))
                                        .ToArray())
            {
                sch_component.RemoveSchImplementation(schImpl);
            }

            part.ClearImplementations();
        }

        /// <summary>
        /// Repoints existing implementations at one data file so that a part ends with one current
        /// FpgaPinInfo implementation.
        /// </summary>
        private static void UpdateDataModels(this Model.Part part,
                                             ISch_Component sch_component,
                                             string modelDataFileName,
                                             IUnifiedDataModel unifiedDataModel,
                                             MessageHoarder errorHoarder)
        {
            bool first = true;
            // ToArray is needed because RemoveImplementation below changes the collection being
            // walked.
            foreach (Model.Implementation impl in part.Implementations.ToArray())
            {
                ISch_Implementation schImpl = unifiedDataModel.GetSchObject<ISch_Implementation>(impl.Handle);
                // Implementations that cannot be resolved, or whose schematic sheet has not been
                // saved, are skipped and left in place; they do not count as the kept one.
                if (schImpl == null)
                {
                    Messages.FailedToGetISchImplementationError();
                    continue;
                }

                if (String.IsNullOrEmpty(Path.GetDirectoryName(
                            schImpl.GetState_OwnerSchDocument().GetState_DocumentName())))
                {
                    Messages.SchDocumentMustBePreviouslySavedError();
                    continue;
                }

                // The first usable implementation is kept and updated; each later usable one is
                // removed from both the schematic and the model, e.g. with A unresolvable, B and C
                // usable, A stays, B is updated, C is removed.
                if (first)
                {
                    DataModelHelper.SetDataFile(schImpl, modelDataFileName);

                    schImpl.SetState_IsCurrent(true);

                    impl.DatafileAbsolutePath = modelDataFileName;
                    impl.Name = schImpl.GetState_ModelName();

                    first = false;
                }
                else
                {
                    sch_component.RemoveSchImplementation(schImpl);
                    part.RemoveImplementation(impl);
                }
            }

            // No implementation was usable, so a fresh one is added instead.
            if (first)
                part.AddDataModel(sch_component, modelDataFileName, errorHoarder);
        }

        /// <summary>
        /// Adds one FpgaPinInfo implementation to the schematic component, links the data file,
        /// makes it current and records its handle, name and path in the model part.
        /// </summary>
        private static void AddDataModel(this Model.Part part,
                                         ISch_Component sch_component,
                                         string modelDataFileName,
                                         MessageHoarder errorHoarder)
        {
            if (String.IsNullOrEmpty(Path.GetDirectoryName(
                        sch_component.GetState_OwnerSchDocument().GetState_DocumentName())))
            {
                // With a hoarder the error is collected for a single combined message; without one
                // it is shown at once.
                if (errorHoarder != null)
                {
                    errorHoarder.AddError("The SCH document must be previously saved.");
                    return;
                }
                Messages.SchDocumentMustBePreviouslySavedError();
                return;
            }

            ISch_Implementation schImpl = sch_component.AddSchImplementation();
            schImpl.SetState_ModelType(FpgaPinInfoModelTypeName);

            DataModelHelper.SetDataFile(schImpl, modelDataFileName);

            schImpl.SetState_IsCurrent(true);

            var implementation = new Model.Implementation
            {
                Handle = schImpl.GetState_Handle(),
                Name = schImpl.GetState_ModelName(),
                DatafileAbsolutePath = modelDataFileName
            };
            part.AddImplementation(implementation);
        }

        //--------------------------------------------------------------------
        private static bool GetSchComponent(Model.Part part,
                                            IUnifiedDataModel unifiedDataModel,
                                            out ISch_Component sch_component,
                                            bool showErrorIfFail)
        {
            // Looks up the schematic component from the part's handle; the out value is null when
            // false is returned.
            sch_component = unifiedDataModel.GetSchObject<ISch_Component>(part.Handle);

            if (sch_component != null)
                return true;

            if (showErrorIfFail)
                Messages.FailedToGetSchComponentError();

            return false;
        }

        //--------------------------------------------------------------------
        private static void SetOrClearDataModels(this Model.Part part, string modelDataFileName,
                                                 IUnifiedDataModel unifiedDataModel,
                                                 MessageHoarder errorHoarder)
        {
            // Chooses the action from the inputs: an empty file name clears all implementations,
            // existing implementations are updated, otherwise one is added.
            ISch_Component sch_component;
            if (!GetSchComponent(part, unifiedDataModel, out sch_component, true))
                return;

            // The owning schematic sheet is opened and the component is resolved again, so the
            // edits below use the object obtained once the sheet is open.
            DxpHelper.OpenDocument(sch_component.GetState_OwnerSchDocument().GetState_DocumentName());

            if (!GetSchComponent(part, unifiedDataModel, out sch_component, true))
                return;

            using (RobotManagerWrapper robotManager = new RobotManagerWrapper())
            {
                // Message 2 is broadcast before the edits and message 3 in the finally block, so
                // the closing message is sent even when an edit throws.
                robotManager.BroadcastMessage(sch_component, 2, null);
                try
                {
                    if (String.IsNullOrEmpty(modelDataFileName))
                        part.ClearDataModels(sch_component, unifiedDataModel);
                    else if (part.Implementations.Any())
                        part.UpdateDataModels(sch_component, modelDataFileName, unifiedDataModel, errorHoarder);
                    else
                        part.AddDataModel(sch_component, modelDataFileName, errorHoarder);
                }
                finally
                {
                    robotManager.BroadcastMessage(sch_component, 3, null);
                }
            }
        }

        //--------------------------------------------------------------------
        private static void SetOrClearDataModels(this Model.Component component, string modelFileName, IUnifiedDataModel unifiedDataModel)
        {
            // Only placed parts are updated; errors from all parts are collected and shown
            // together in one message.
            MessageHoarder errorHoarder = new MessageHoarder();

            foreach (Model.Part part in component.Parts)
            {
                if (part.Placed)
                    part.SetOrClearDataModels(modelFileName, unifiedDataModel, errorHoarder);
            }

            string errorMessage = errorHoarder.Errors;
            if (!String.IsNullOrEmpty(errorMessage))
                Messages.ShowError(errorMessage);
        }

        #endregion

        //--------------------------------------------------------------------
        #region Pin info data

        private static IPinInfoDocument GetPinInfoDocument(IServerDocument serverDocument)
        {
            // Returns null when the server document is not a pin info server document.
            IPinInfoServerDocument pinInfoSerDoc = serverDocument as IPinInfoServerDocument;
            return pinInfoSerDoc == null ? null : pinInfoSerDoc.GetData();
        }

        private static IEnumerable<IServerDocument> GetPinInfoServerDocuments(this Model.Component component)
        {
            // Implementation file paths are lowercased and deduplicated, so one file referenced
            // with different case is opened once; the query is lazy, so FirstOrDefault opens
            // documents only until one succeeds.
            return component.Parts.SelectMany(part => part.Implementations)
                                  .Select(implementation => implementation.DatafileAbsolutePath)
                                  .Where(location => !String.IsNullOrEmpty(location))
                                  .Select(location => location.ToLower())
                                  .Distinct()
                                  .Select(location => GetServerDocument(location))
                                  .Where(document => document != null);
        }

        /// <summary>
        /// Removes every component info from the document; the out parameter is null when the
        /// document is not a pin info document.
        /// </summary>
        private static void ClearComponentInfos(IServerDocument serverDocument, bool setModified, out IPinInfoDocument pinInfoDocument)
        {
            pinInfoDocument = GetPinInfoDocument(serverDocument);
            if (pinInfoDocument == null)
            {
                Messages.FailedToGetPinInfoDocumentError();
                return;
            }
            // Infos are copied to an array before removal because removing changes the indexes
            // used by GetComponentInfos; an empty document returns early without being marked
            // modified.
            IComponentInfo[] compnentInfos = pinInfoDocument.GetComponentInfos().ToArray();
            if (compnentInfos.Length == 0)
                return;
            foreach (var comInfo in compnentInfos)
                pinInfoDocument.RemoveComponentInfo(comInfo.GetKey());

            if (setModified)
                serverDocument.SetModified(true);
        }

        private static void ClearPinReportDataInPinInfoDocument(
            this Model.Component component,
            IUnifiedDataModel unifiedDataModel)
        {
            // Empties each pin info document referenced by the component and marks it modified.
            foreach (IServerDocument serverDocument in component.GetPinInfoServerDocuments())
            {
                IPinInfoDocument pinInfoDocument;
                ClearComponentInfos(serverDocument, true, out pinInfoDocument);
            }
        }
        
        /// <summary>
        /// Replaces the document's contents with one component info holding the pin table; when the
        /// table has no fields the component info has no pin table.
        /// </summary>
        private static void SavePinReportData(IServerDocument serverDocument,
                                              PinInfoDataStorage.PinTable pinReportData,
                                              Model.Component component)
        {
            IPinInfoDocument pinInfoDocument;
            ClearComponentInfos(serverDocument, false, out pinInfoDocument);
            if (pinInfoDocument == null)
                return;
            IComponentInfo componentInfo = pinInfoDocument.CreateComponentInfo(null);

            if (pinReportData.Fields.Any())
            {
                // Column i of the new pin table takes its value from the record slot given by
                // field i's FieldIndex, e.g. fields with FieldIndex 3 then 1 fill column 0 from
                // rec[3] and column 1 from rec[1].
                PinInfoDataStorage.PinTableField[] fields = pinReportData.Fields.ToArray();

                IStrings stringList = new ADStrings();
                foreach (PinInfoDataStorage.PinTableField fld in fields)
                    stringList.Add(fld.FieldName);

                IPinTable pinTable = componentInfo.CreatePinTable(stringList);

                // ====== Put the PinReport File/Type information into the componentInfo Document
                pinTable.SetPinReportFile(component.PinReportFile);
                pinTable.SetPinReportFileKind(component.PinReportFileKind);

                // Rows are added between BeginDataUpdate and EndDataUpdate, and the finally block
                // ensures the update is ended if adding a row throws.
                pinTable.BeginDataUpdate();
                try
                {
                    foreach (PinInfoDataStorage.PinTableRecord rec in pinReportData.Records)
                    {
                        string pinNum = rec.PinName;
                        // Each record becomes one pin keyed by its PinName, with its designator
                        // taken from the record's other pin name.
                        IPinInfo pinInfo = pinTable.AddPinInfo(pinNum);
                        pinInfo.SetDesignator(rec.MelnotroPinName);

                        for (int i = 0; i < fields.Length; i++)
                        {
                            PinInfoDataStorage.PinTableField fld = fields[i];
                            string fldValue = rec[fld.FieldIndex];
                            // Null cell values are not written, so that column stays unset for the
                            // pin.
                            if (fldValue != null)
                                pinInfo.SetValueByIndex(i, fldValue);
                        }
                    }
                }
                finally
                {
                    pinTable.EndDataUpdate();
                }
            }
            // The document is marked modified here but not saved to disk.
            serverDocument.SetModified(true);
        }

        internal static void SavePinReportDataToPinInfoDocument(
            PinInfoDataStorage.PinTable pinReportData,
            Model.Component component)
        {
            IProject project = EdpHelper.GetProjectFromPath(component.Model.ProjectFullPath, true);

            if (project == null)
                return;

            IUnifiedDataModel unifiedDataModel = project.DM_DataModel();

            if (unifiedDataModel == null)
            {
                Messages.FailedToGetTheUnifiedDataModelError(project.DM_ProjectFullPath());
                return;
            }

            // Null data means the pin file is cleared: implementations are removed from the placed
            // parts and no PinInfo document is touched.
            if (pinReportData == null)
            {
                //We're clearing the pin data, ie setting document to (none);
                component.SetOrClearDataModels(null, unifiedDataModel); //setup the SCH document with the implementations for the component/parts.
                return;
            }

            // An existing referenced document is reused before a new one is created; creation can
            // return null when the project has not been saved.
            IServerDocument serverDocument = component.GetPinInfoServerDocuments().FirstOrDefault()
                                          ?? CreatePinInfoServerDocument(project, component);

            if (serverDocument == null)
            {
                Messages.FailedToGetPinInfoServerDocumentError();
                return;
            }

            SavePinReportData(serverDocument, pinReportData, component);
            // Parts are linked to the document's file name only after its contents have been
            // written.
            component.SetOrClearDataModels(serverDocument.GetFileName(), unifiedDataModel); //setup the SCH document with the implementations for the component/parts.
        }
        #endregion
    }
    #endregion
}
