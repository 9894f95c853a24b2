/*
 * Item editor contract with an integer Priority and a CanEdit check on editing data. OnBeginEdit
 * and OnEndEdit bracket an edit, and EditEnded signals when the edit is over.
 */
using System;
using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    public interface IDrawingItemEditor
    {
        int Priority { get; }

        bool CanEdit(DrawingDocumentEditingData data);

        void OnBeginEdit(DrawingDocumentEditingData data);

        DrawingDocumentEditingData EditingData { get; }

        void OnEndEdit(bool cancel);

        event EventHandler<DrawingItemEditingEndedEventArgs> EditEnded;
    }
}
