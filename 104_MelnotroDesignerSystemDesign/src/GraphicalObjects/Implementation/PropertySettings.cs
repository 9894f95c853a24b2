/*
 * Describes how one linked property is shown. Name, Source and Visible are fixed at construction,
 * while the remaining members stay settable.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    using System.Windows.Media;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

    public struct PropertySettings
    {
      public PropertySettings(string name, string source, bool visible)
        : this(name, source, visible, true, RenderingDefaults.LinkedProperty.Color, AnchorType.TopLeft)
      {
      }

      private PropertySettings(string name, string source, bool visible, bool autoposition, Color color, AnchorType anchorType)
      {
        this.Name = name;
        this.Source = source;
        this.Visible = visible;
        this.Autoposition = autoposition;
        this.Color = color;
        // Every constructor leaves GroupType as Other. Both public ones also default to
        // auto-positioning, the default linked-property colour and a top-left anchor.
        this.GroupType = LinkedPropertyGroupType.Other;
        this.AnchorType = anchorType;
      }

      /// <summary>
      /// Same defaults as the three-argument form, with Name set to an empty string.
      /// </summary>
      public PropertySettings(string source, bool visible)
        : this(string.Empty, source, visible, true, RenderingDefaults.LinkedProperty.Color, AnchorType.TopLeft)
    {
    }

    public string Name { get; }

    public string Source { get; }

    public bool Visible { get; }

    public bool Autoposition { get; set; }

    public Color Color { get; set; }

    public AnchorType AnchorType { get; set; }

    public LinkedPropertyGroupType GroupType { get; set; }
    }
}
