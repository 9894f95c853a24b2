/*
 * Connects part-search export actions to the active document of the host application. Each kind of
 * request (supplier links, parameters or datasheets) is wrapped in the matching drag-drop object.
 * That object is either handed to the GUI manager for an interactive drag or passed straight to
 * the current supply-chain document. IsExportPossible and Export share the same dispatch, so a
 * request checked against one document query is carried out by the matching document action. Both
 * look up the current document on each call, so their answers follow whichever view is active at
 * that moment.
 */
using System;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;
using Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DragDrop;
using RT_DragDrop;
using RT_SupplierManager;
using DXP;
using RT_SupplyChain;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    public class SupplyDataInserter : ISupplyDataInserter, IPartSearchService
    {
        /// <summary>
        /// Reports the service as available unconditionally.
        /// </summary>
        public bool IsServiceAvailable()
        {
            return true;
        }

        public void StartDragDrop(Engine.Interfaces.EdpInteraction.IDragDropRequest request)
        {
            // An unknown request type throws from CrerateDragDropObject before any drag begins.
            var dragDropObject = CrerateDragDropObject(request);
            GlobalVars.Client.GetGUIManager().BeginDragDrop(dragDropObject);
        }

        public ExportOperationState IsExportPossible(ExportRequestBase request)
        {
            // Yields null both when there is no current view and when its document is not a
            // supply-chain supplier-link document.
            var document = GlobalVars.Client.GetCurrentView()?.GetOwnerDocument() as ISupplyChainSupplierLinkDocument;
            if (document == null)
            {
                return ExportOperationState.NotPossible;
            }

            // The defaults describe an allowed operation; the document query may overwrite them
            // through the ref parameters.
            bool canInsertSupplierLinks = true;
            bool canPerformOperationNow = true;
            bool isPossibleForCurrentDocument = true;
            string message = string.Empty;

            switch (request)
            {
                case SupplierLinksExportRequest supplierLinksRequest:
                    var dragDropSupplierParts = new SupplierLinksDragDropObject(supplierLinksRequest);
                    // Whole-item export takes precedence over IncludeParameters, so a request with
                    // both set is checked as an import of supplier source relationships.
                    if (supplierLinksRequest.ExportWholeItemToLib)
                    {
                        document.GetState_ImportSupplierSourceRelationships(dragDropSupplierParts,
                            ref canInsertSupplierLinks, ref canPerformOperationNow,
                            ref isPossibleForCurrentDocument, ref message);
                    }
                    else if (supplierLinksRequest.IncludeParameters)
                    {
                        document.GetState_AddSupplierLinksAndParameters(dragDropSupplierParts,
                            ref canInsertSupplierLinks, ref canPerformOperationNow,
                            ref isPossibleForCurrentDocument, ref message);
                    }
                    else
                    {
                        document.GetState_AddSupplierLinks(dragDropSupplierParts,
                            ref canInsertSupplierLinks, ref canPerformOperationNow,
                            ref isPossibleForCurrentDocument, ref message);
                    }
                    // The result carries whether links can be inserted, whether the operation
                    // suits the current document, and the document's message.
                    return new ExportOperationState(canInsertSupplierLinks, isPossibleForCurrentDocument, message);

                case ParametersExportRequest parametersRequest:
                    var dragDropParameters = new ParametersDragDropObject(parametersRequest);
                    document.GetState_AddSupplierParameters(dragDropParameters,
                        ref canInsertSupplierLinks, ref canPerformOperationNow,
                        ref isPossibleForCurrentDocument, ref message);

                    return new ExportOperationState(canInsertSupplierLinks, isPossibleForCurrentDocument, message);
                case DatasheetsExportRequest datasheetsRequest:
                    var dragDropDataSheets = new DatasheetsDragDropObject(datasheetsRequest);
                    document.GetState_AddSupplierDataSheetLinks(dragDropDataSheets,
                        ref canInsertSupplierLinks, ref canPerformOperationNow,
                        ref isPossibleForCurrentDocument, ref message);

                    return new ExportOperationState(canInsertSupplierLinks, isPossibleForCurrentDocument, message);
                // Request types other than the three handled ones are reported as not possible
                // rather than rejected with an exception.
                default:
                    return ExportOperationState.NotPossible;
            }
        }

        /// <summary>
        /// Returns true once the matching document call has been made, and false only when no
        /// supply-chain document is open or the request type is unknown.
        /// </summary>
        public bool Export(ExportRequestBase request)
        {
            var document = GlobalVars.Client.GetCurrentView()?.GetOwnerDocument() as ISupplyChainSupplierLinkDocument;
            if (document == null)
            {
                return false;
            }

            switch (request)
            {
                case SupplierLinksExportRequest supplierLinksRequest:
                    var dragDropSuppierRequest = new SupplierLinksDragDropObject(supplierLinksRequest);
                    // Uses the same precedence as IsExportPossible, so the action taken matches
                    // what was checked.
                    if (supplierLinksRequest.ExportWholeItemToLib)
                    {
                        document.ImportSupplierSourceRelationships(dragDropSuppierRequest);
                    }
                    else if (supplierLinksRequest.IncludeParameters)
                    {
                        document.AddSupplierLinksAndParameters(dragDropSuppierRequest);
                    }
                    else
                    {
                        document.AddSupplierLinks(dragDropSuppierRequest);
                    }

                    return true;
                case ParametersExportRequest parametersRequest:
                    var dragDropParametersRequest = new ParametersDragDropObject(parametersRequest);
                    document.AddSupplierParameters(dragDropParametersRequest);

                    return true;
                case DatasheetsExportRequest datasheetsRequest:
                    var dragDropDatasheetsRequest = new DatasheetsDragDropObject(datasheetsRequest);
                    document.AddSupplierDataSheetLinks(dragDropDatasheetsRequest);

                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Maps drag requests to drag objects by type test in the order supplier links, parameters,
        /// datasheets; the first matching test wins.
        /// </summary>
        private static IDragDropObject CrerateDragDropObject(Engine.Interfaces.EdpInteraction.IDragDropRequest request)
        {
            if (request is SupplierLinksDragDropRequest supplierLinksRequest)
            {
                return new SupplierLinksDragDropObject(supplierLinksRequest);
            }
            if (request is ParametersDragDropRequest parametersRequest)
            {
                return new ParametersDragDropObject(parametersRequest);
            }
            if (request is DatasheetsDragDropRequest datasheetsRequest)
            {
                return new DatasheetsDragDropObject(datasheetsRequest);
            }
            
            // Thrown for any other request type, unlike the export paths, which answer with
            // NotPossible or false.
            throw new ArgumentOutOfRangeException(nameof(request));
        }
    }
}
