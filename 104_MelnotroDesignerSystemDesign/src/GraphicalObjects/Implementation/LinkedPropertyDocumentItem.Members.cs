// Members of the linked property label the System Design editor calls.
using System;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public partial class LinkedPropertyDocumentItem
    {
        private BaseLogicalObject source;
        private bool useDocumentFont;
        private OrthogonalRotation rotation;

        /// <summary>A label showing the property <paramref name="parentPropertyName"/> of its host item.</summary>
        public LinkedPropertyDocumentItem(int id, DrawingDocumentItem host, string parentPropertyName)
            : this(id)
        {
            Parent = host;
            Document = host?.Document;
            PropertyValuePath = parentPropertyName;
            DirectName = parentPropertyName;
        }

        /// <summary>A label showing a logical object (e.g. a parameter) of its host, its name and value read by path.</summary>
        public LinkedPropertyDocumentItem(int id, DrawingDocumentItem host, BaseLogicalObject source, string propertyNamePath, string propertyValuePath)
            : this(id)
        {
            Parent = host;
            Document = host?.Document;
            this.source = source;
            PropertyNamePath = propertyNamePath;
            PropertyValuePath = propertyValuePath;
        }

        /// <summary>A label whose name and value are read by path from its host (a loaded label before its logical object is set).</summary>
        public LinkedPropertyDocumentItem(int id, DrawingDocumentItem host, string propertyNamePath, string propertyValuePath)
            : this(id, host, null, propertyNamePath, propertyValuePath)
        {
        }

        /// <summary>The logical object the label reads; null when it reads its host item.</summary>
        public BaseLogicalObject Source
        {
            get { return source; }
            set { SetAndNotify(ref source, value); }
        }

        public bool UseDocumentFont
        {
            get { return useDocumentFont; }
            set { SetAndNotify(ref useDocumentFont, value); }
        }

        public OrthogonalRotation Rotation
        {
            get { return rotation; }
            set { SetAndNotify(ref rotation, value); }
        }

        /// <summary>The font the label is drawn with: the document font or its own.</summary>
        public FontStyle Font => UseDocumentFont && Document?.DocumentOptions?.FontStyle != null
            ? Document.DocumentOptions.FontStyle
            : PropertyFont;

        /// <summary>The document scale (the label size follows the document options).</summary>
        public Scale Scale => Document?.DocumentOptions?.Scale;

        /// <summary>The object whose properties the label shows.</summary>
        public object GetSource() => (object)Source ?? Parent;

        /// <summary>The property name: read from the source by <see cref="PropertyNamePath"/>, else the direct name.</summary>
        public string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(PropertyNamePath))
                    return ReadPath(GetSource(), PropertyNamePath)?.ToString();
                return DirectName;
            }
            set { DirectName = value; }
        }

        /// <summary>The property value: read from the source by <see cref="PropertyValuePath"/>, else the direct value.</summary>
        public string Value
        {
            get
            {
                if (!string.IsNullOrEmpty(PropertyValuePath))
                    return ReadPath(GetSource(), PropertyValuePath)?.ToString();
                return DirectValue;
            }
        }

        /// <summary>The text drawn: "name: value" when the name is shown, else the value.</summary>
        public string GetFormattedText()
        {
            return ShowPropertyName ? $"{Name}: {Value}" : Value ?? string.Empty;
        }

        /// <summary>The point on the parent the offset is measured from (opposite of the label's anchor).</summary>
        public Point ObservablePoint => RelativePositionHelper.GetObservablePoint(AnchorType, Parent);

        /// <summary>The size of the text, estimated from the font height (0.6 em per character).</summary>
        public Size Size
        {
            get
            {
                var fontSize = Font?.Size ?? 10;
                var text = GetFormattedText();
                var lines = text.Split('\n');
                var longest = 0;
                foreach (var line in lines)
                    longest = Math.Max(longest, line.Length);
                return new Size(longest * fontSize * 0.6, lines.Length * fontSize);
            }
        }

        /// <summary>The top-left corner of the label on the page.</summary>
        public Point Location
        {
            get
            {
                var position = new LinkedItemRelativePosition { Anchor = AnchorType, Offset = Offset };
                return ObservablePoint + RelativePositionHelper.GetItemOffset(position, new Rect(Size));
            }
        }

        public override Rect GetBounds() => new Rect(Location, Size);

        /// <summary>Takes an automatic position: anchor, offset and rotation.</summary>
        public void SetPosition(LinkedItemRelativePosition position)
        {
            if (position == null)
                return;
            AnchorType = position.Anchor;
            Offset = position.Offset;
            Rotation = position.Rotation;
        }

        /// <summary>The user placed the label: it stops following automatic positioning.</summary>
        public void DisableAutoposition()
        {
            Autoposition = false;
        }

        private static object ReadPath(object target, string path)
        {
            foreach (var name in path.Split('.'))
            {
                if (target == null)
                    return null;
                var property = target.GetType().GetProperty(name);
                if (property == null)
                    return null;
                target = property.GetValue(target);
            }
            return target;
        }
    }
}
