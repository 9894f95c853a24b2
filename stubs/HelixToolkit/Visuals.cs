// Stand-in for HelixToolkit.Wpf: 3-D shape and text visuals that keep what is set on them and render nothing.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    public class BoxVisual3D : ModelVisual3D
    {
        public Material Material { get; set; }
        public Material BackMaterial { get; set; }
        public Point3D Center { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class PipeVisual3D : ModelVisual3D
    {
        public Material Material { get; set; }
        public double Diameter { get; set; }
        public Point3D Point1 { get; set; }
        public Point3D Point2 { get; set; }
    }

    public class SphereVisual3D : ModelVisual3D
    {
        public Material Material { get; set; }
        public Point3D Center { get; set; }
        public double Radius { get; set; }
    }

    public class BillboardTextItem
    {
        public string Text { get; set; }
        public Point3D Position { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
    }

    public class BillboardTextVisual3D : ModelVisual3D
    {
        public string Text { get; set; }
        public Point3D Position { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness Padding { get; set; }
    }

    public class BillboardTextGroupVisual3D : ModelVisual3D
    {
        public IList<BillboardTextItem> Items { get; set; }
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Brush PinBrush { get; set; }
        public double PinWidth { get; set; }
        public Thickness Padding { get; set; }
        public bool IsEnabled { get; set; }
        public Vector Offset { get; set; }
    }
}
