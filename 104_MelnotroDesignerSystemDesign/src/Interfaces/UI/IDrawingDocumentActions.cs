/*
 * Command surface of a drawing document. It covers PDF export, DXF import, printing, undo and
 * redo, inserting drawing shapes and system design objects, deletion, clipboard operations,
 * fitting, panning, flipping, rotation, crossprobing and comparison. Most actions come paired with
 * a Can property or method, so availability can be checked before the action is invoked.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Implementation.Editing;
using Melnotro.Designer.SystemDesign.Implementation.Hosting;
using Melnotro.Designer.SystemDesign.Implementation.Hosting.FileOperation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections;
using RT_ClientServerInterface;
using RT_Helper;
using RT_SystemDesign.ECO;

using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.Interfaces.UI
{
    public interface IDrawingDocumentActions
    {
        void ExportDocumentToPdf();
        /// <summary>
        /// Takes the output file path as an argument, unlike ExportDocumentToPdf, which has no
        /// parameters.
        /// </summary>
        void ExportDocumentToPdfSilent ( string outputFilePath );        
        void ImportFromDxf();
        void PrintDocument();

        #region Undo/Redo

        void Undo();
        bool CanUndo { get; }

        void Redo();
        bool CanRedo { get; }

        #endregion

        #region Drawings & Fragments Insertion

        void InsertLine();
        void InsertRectangle();
        void InsertText();
        void InsertPicture();
        void InsertModuleEntry();       

        #endregion

        /// <summary>
        /// Both methods accept any enumerable of items, so a single target must be wrapped in a
        /// collection.
        /// </summary>
        void DeleteAllItemsDependentFrom ( IEnumerable<DrawingDocumentItem> targetItems );
        void RedrawAllItemsDependentFrom ( IEnumerable<DrawingDocumentItem> targetItems );
        
        void DeleteSelectedDrawingItems();

        void DeleteDrawingItems(IEnumerable<DrawingDocumentItem> items);

        bool CanDeleteSelectedDrawingItems { get; }

        void RemoveAllItemsWithBrokenSnaps();

        void ToggleMeasurementUnits();

        void FitSelected();
        void FitSheet();
        void Fit();

        void Pan();

        void ShowDocumentOptionsUI();

        #region Drawings & Fragments Insertion

        /// <summary>
        /// A second region with the same name as the earlier insertion region groups the callout
        /// and note commands.
        /// </summary>
        void InsertCallout();
        void InsertNote();

        #endregion

        void ToggleSnapping();
        void InsertCircle();

        void SelectAll();

        void FlipByX();
        void FlipByY();
        bool CanFlipByX { get; }
        bool CanFlipByY { get; }
       
        void CopyToClipboard();
        bool CanCopyToClipboard { get; }

        void CutToClipboard();
        bool CanCutToClipboard { get; }

        void PasteFromClipboard();
        bool CanPasteFromClipboard { get; }
        void EditSelectedItemProperties();
        void InsertModule();
        /// <summary>
        /// style is a TSdConnectionType, the same type IPrimitivesDefaultsSettingsService uses to
        /// look up connection designator patterns.
        /// </summary>
        void InsertConnection ( TSdConnectionType style );
        void InsertPowerPort();
        void InsertFunctionalBlock();
        bool CanCrossprobeToPCB { get; }
        bool CanCrossprobeToSCH { get; }
        bool CanCrossprobeToMBA { get; }
        void ShowConnectionManager();

        /// <summary>
        /// Returns a bool, so callers branch on the answer.
        /// </summary>
        bool AskConfirmationToDeleteConnection();
        void ToggleConnectionBranchDesignator();
        /// <summary>
        /// This availability check is a method, whereas most checks on this interface are
        /// properties.
        /// </summary>
        bool CanToggleConnectionBranchDesignator();

        void Crossprobe(CrossProbeDirection direction);

        /// <summary>
        /// Each action here takes its parameters as a single string, and each Can method takes the
        /// same string as its action. Compare also receives the server document view.
        /// </summary>
        bool CanPlaceIntegratedComponent(string parameters);
        void PlaceIntegratedComponent(string parameters);
        bool CanCompare(string parameters);
        void Compare(string parameters, IServerDocumentView view);

        bool CanRotate { get; }
        /// <summary>
        /// clockwise chooses the direction: true turns clockwise and false turns the other way.
        /// CanRotate is the matching check.
        /// </summary>
        void RotateSelection(bool clockwise);
        void InsertArc();
        void InsertArc3PointArc();
        void InsertRegion();
    }
}
