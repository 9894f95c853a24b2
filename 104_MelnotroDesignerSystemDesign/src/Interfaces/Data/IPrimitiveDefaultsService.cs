/*
 * Service for primitive defaults. It keeps engineering defaults and user defaults and applies
 * either kind to a single primitive or to a whole document. It can also apply, save, load or store
 * document defaults in a named file. It further maps an item type to a primitive System.Type and
 * builds a new user primitive of that type inside a document.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data
{
    public interface IPrimitiveDefaultsService
    {
        void Initialize();

        DocumentDefault Defaults { get; }

        System.Type GetPrimitiveTypeByItemType(DrawingDocumentItemType itemType);

        LineStyleSettings GetEngineeringDefaultsLineStyleSettings();

        void SetEngineeringDefaultsToPrimitive(DrawingDocumentItem primitive);

        void SetUserDefaultsToPrimitive(DrawingDocumentItem primitive);

        void ApplyDocumentDefaults(DocumentDefault documentDefaults);

        void ApplyDefaultsToDocument(DocumentDefault documentDefaults);

        void SaveDocumentDefaults();

        void ApplyEngineeringDefaults();

        void ApplyEngineeringDefaultsToDocument(DrawingDocument document);

        void ApplyUserDefaultsToDocument(DrawingDocument document);

        /// <summary>
        /// Unlike the Set methods, which change an existing primitive, this returns a new primitive
        /// of the requested item type for the document.
        /// </summary>
        DrawingDocumentItem CreateUserPrimitive(DrawingDocumentItemType itemType, DrawingDocument document);

        void LoadDefaults(string fileName);

        void SaveDefaults(string fileName);
    }
}
