/*
 * Represents a text item on a page: its string, rotation, font, color, alignments, document-font
 * flag and clipping flag. Each setter raises a change notification only when the value differs
 * from the stored one. CloneToDocument builds an equivalent item inside another document.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Serialization;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.ParameterSets;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Serialization;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry
{
	public class TextDocumentItem : RectangularDrawingDocumentItem, IFontStyleHolder
	{
        private string text;
        private OrthogonalRotation rotation;
        private FontStyle font;
        private bool useDocumentFont;
        private HorizontalAlignment horizontalAlignment;
        private VerticalAlignment verticalAlignment;
		private bool clipByBounds;
		/// <summary>
		/// Color starts black; the other fields start at their type defaults.
		/// </summary>
		private Color color = Colors.Black;

        public TextDocumentItem(int id) : base(id)
        {
        }

        public string Text
        {
            get { return text; }
            set
            {
                // String == compares contents, so assigning equal text raises no notification.
                if (text == value) return;
                text = value;
                OnPropertyChanged("Text");
            }
        }

        public OrthogonalRotation Rotation
	    {
	        get { return rotation; }
	        set
	        {
	            if (rotation == value) return;
	            rotation = value;
	            OnPropertyChanged("Rotation");
	        }
	    }

        public FontStyle Font
        {
            get { return font; }
            set
            {
                // FontStyle is compared with ==, so a different instance counts as a change unless
                // that type defines its own equality.
                if (font == value) return;
                font = value;
                OnPropertyChanged("Font");
            }
        }

        public bool UseDocumentFont
        {
            get { return useDocumentFont; }
            set
            {
                if (useDocumentFont == value) return;
                useDocumentFont = value;
                OnPropertyChanged("UseDocumentFont");
            }
        }

        public Color Color
        {
	        get { return color; }
	        set
	        {
	            // Color compares channel values, so an equal color built anew raises no
	            // notification.
	            if (color == value) return;
	            color = value;
	            OnPropertyChanged("Color");
	        }
	    }

        /// <summary>
        /// Enum values compare directly, so reassigning the current alignment does nothing.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
	    {
	        get { return horizontalAlignment; }
	        set
	        {
	            if (horizontalAlignment == value) return;
	            horizontalAlignment = value;
	            OnPropertyChanged("HorizontalAlignment");
	        }
	    }

        public VerticalAlignment VerticalAlignment
	    {
	        get { return verticalAlignment; }
	        set
	        {
	            if (verticalAlignment == value) return;
	            verticalAlignment = value;
	            OnPropertyChanged("VerticalAlignment");
	        }
	    }

	    /// <summary>
	    /// Backed by clipByBounds, while the notification carries the public name ClipToBounds.
	    /// </summary>
	    public bool ClipToBounds
	    {
            get { return clipByBounds; }
            set
            {
                if (clipByBounds == value)
                    return;

                clipByBounds = value;
                OnPropertyChanged("ClipToBounds");
            }
        }

	    /// <summary>
	    /// A plain flag with no change notification, unlike the other properties.
	    /// </summary>
	    public bool InCreation { get; set; }

        public override DrawingDocumentItemType ItemType
	    {
	        get { return DrawingDocumentItemType.Text; }
	    }

        /// <summary>
        /// The copy gets a fresh id from the target document. Font is cloned so the two items do
        /// not share one FontStyle; Font must not be null here. InCreation is
        /// not copied, so the copy keeps its default.
        /// </summary>
        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            // Initializer assignments run in listed order, so Document is already set when the
            // later setters raise notifications on the new item.
            return new TextDocumentItem(document.GenItemId())
            {
                Document = document,
                Rect = Rect,
                Text = Text,
                Color = Color,
                Font = Font.Clone(),
                UseDocumentFont = UseDocumentFont,
                HorizontalAlignment = HorizontalAlignment,
                VerticalAlignment = VerticalAlignment,
                Rotation = Rotation,
                ClipToBounds = ClipToBounds
            };
        }
    }
}
