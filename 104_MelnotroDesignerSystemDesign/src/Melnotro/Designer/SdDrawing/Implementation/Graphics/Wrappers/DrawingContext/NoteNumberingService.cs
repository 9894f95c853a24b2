// Numbering of note elements across a document, for the note and callout renderers.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext
{
    public class DrawingDocumentEventArgs : EventArgs
    {
        public DrawingDocumentEventArgs(DrawingDocument document)
        {
            Document = document;
        }

        public DrawingDocument Document { get; }
    }

    /// <summary>Numbers the elements of all notes of a document one after the other, in note order.</summary>
    public interface INoteNumberingService
    {
        /// <summary>Raised when the numbers of a document's note elements changed.</summary>
        event EventHandler<DrawingDocumentEventArgs> DocumentNotesChanged;

        /// <summary>The notes by page, then top to bottom, then left to right.</summary>
        IEnumerable<NoteDocumentItem> GetNotesInNumberedOrder(DrawingDocument document);

        /// <summary>The note element with the id and its number, or null.</summary>
        NumberedNoteElement GetNoteElementItemById(DrawingDocument document, string id);
    }

    /// <summary>A note element with its number in the document.</summary>
    public class NumberedNoteElement
    {
        public NumberedNoteElement(NoteElementItem element, string number)
        {
            Element = element;
            Number = number;
        }

        public NoteElementItem Element { get; }

        public string Number { get; }
    }

    [Export(typeof(INoteNumberingService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class NoteNumberingService : INoteNumberingService
    {
        private readonly Dictionary<DrawingDocument, Dictionary<NoteElementItem, string>> numbers =
            new Dictionary<DrawingDocument, Dictionary<NoteElementItem, string>>();

        public event EventHandler<DrawingDocumentEventArgs> DocumentNotesChanged;

        public IEnumerable<NoteDocumentItem> GetNotesInNumberedOrder(DrawingDocument document)
        {
            if (document == null)
                return Enumerable.Empty<NoteDocumentItem>();
            Watch(document);
            return document.Pages
                .SelectMany(page => page.Items.OfType<NoteDocumentItem>()
                    .OrderBy(note => note.StartPoint.Y)
                    .ThenBy(note => note.StartPoint.X))
                .ToList();
        }

        public NumberedNoteElement GetNoteElementItemById(DrawingDocument document, string id)
        {
            if (document == null || id == null)
                return null;
            var current = Number(document);
            var element = current.Keys.FirstOrDefault(e => e.Id == id);
            return element == null ? null : new NumberedNoteElement(element, current[element]);
        }

        /// <summary>The numbers of all elements (1, 2, ... across the notes in order); remembered to detect changes.</summary>
        private Dictionary<NoteElementItem, string> Number(DrawingDocument document)
        {
            var result = new Dictionary<NoteElementItem, string>();
            var number = 1;
            foreach (var element in GetNotesInNumberedOrder(document).SelectMany(note => note.Elements))
                result[element] = (number++).ToString();
            return result;
        }

        private void Watch(DrawingDocument document)
        {
            if (numbers.ContainsKey(document))
                return;
            numbers[document] = new Dictionary<NoteElementItem, string>();
            document.ItemAdded += (s, e) => OnItemChanged(document, e.Item);
            document.ItemRemoved += (s, e) => OnItemChanged(document, e.Item);
            document.ItemPropertyChanged += (s, e) => OnItemChanged(document, s as DrawingDocumentItem);
            numbers[document] = Number(document);
        }

        private void OnItemChanged(DrawingDocument document, DrawingDocumentItem item)
        {
            if (!(item is NoteDocumentItem))
                return;
            var current = Number(document);
            var previous = numbers[document];
            numbers[document] = current;
            if (current.Count != previous.Count || current.Any(p => !previous.TryGetValue(p.Key, out var n) || n != p.Value))
                DocumentNotesChanged?.Invoke(this, new DrawingDocumentEventArgs(document));
        }
    }
}
