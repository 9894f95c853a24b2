// Stand-in for DevExpress.Utils (WinForms): appearances, draw-element infos, serialization and design attributes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseBorderColor { get; set; }

        public void Reset() { UseBackColor = UseForeColor = UseFont = UseBorderColor = false; }
    }

    /// <summary>Colours and font of one painted element; Reset returns every value to unset.</summary>
    public class AppearanceObject
    {
        private Color backColor, backColor2, foreColor, borderColor;
        private Font font;

        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = !value.IsEmpty; } }
        public Color BackColor2 { get => backColor2; set => backColor2 = value; }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = !value.IsEmpty; } }
        public Color BorderColor { get => borderColor; set { borderColor = value; Options.UseBorderColor = !value.IsEmpty; } }
        public Font Font { get => font; set { font = value; Options.UseFont = value != null; } }

        public void Reset()
        {
            backColor = backColor2 = foreColor = borderColor = Color.Empty;
            font = null;
            Options.Reset();
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class KeyShortcut
    {
        public KeyShortcut() { }
        public KeyShortcut(System.Windows.Forms.Keys key) { Key = key; }
        public System.Windows.Forms.Keys Key { get; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
    }

    public class ObjectPainter
    {
        /// <summary>Lays out the parts of the element inside its bounds (nothing is painted here).</summary>
        public virtual Rectangle CalcObjectBounds(ObjectInfoArgs e) => e.Bounds;
    }

    public class SortedShapeObjectPainter : ObjectPainter
    {
    }

    public class DrawElementInfo
    {
        public DrawElementInfo(ObjectPainter painter, ObjectInfoArgs info)
        {
            ElementPainter = painter;
            ElementInfo = info;
        }

        public ObjectPainter ElementPainter { get; set; }
        public ObjectInfoArgs ElementInfo { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class DrawElementInfoCollection : List<DrawElementInfo>
    {
    }

    public class HeaderObjectInfoArgs : ObjectInfoArgs
    {
        public DrawElementInfoCollection InnerElements { get; } = new DrawElementInfoCollection();
    }
}

namespace DevExpress.Utils.Serializing
{
    public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection, Reference }

    [Flags]
    public enum XtraSerializationFlags { None = 0, Cloneable = 1, DefaultValue = 2 }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute
    {
        public XtraSerializablePropertyAttribute() : this(XtraSerializationVisibility.Visible, XtraSerializationFlags.None) { }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, XtraSerializationFlags flags)
        {
            Visibility = visibility;
            Flags = flags;
        }
        public XtraSerializablePropertyAttribute(bool collection, bool create, bool useFind)
            : this(XtraSerializationVisibility.Collection, XtraSerializationFlags.None) { }

        public XtraSerializationVisibility Visibility { get; }
        public XtraSerializationFlags Flags { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyIdAttribute : Attribute
    {
        public XtraSerializablePropertyIdAttribute(int id) { Id = id; }
        public int Id { get; }
    }
}

namespace DevExpress.Utils.Design
{
    [AttributeUsage(AttributeTargets.Property)]
    public class InheritableCollectionAttribute : Attribute
    {
    }

    public class ImageCollectionImagesConverter : TypeConverter
    {
    }
}

namespace DevExpress.Utils.Text { internal class NsPlaceholder { } }
namespace DevExpress.Utils.Text.Internal { internal class NsPlaceholder { } }
