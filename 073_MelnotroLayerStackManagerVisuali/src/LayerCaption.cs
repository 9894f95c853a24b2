/*
 * Shows one billboard label for a layer model, styled in the constructor. UpdateText writes the
 * layer name, plus the formatted thickness when the layer defines one, and then forces a redraw.
 * UpdatePos pins the label at one end of the layer's length, at a quarter of its width and at its
 * center height, flipping to the other end by Side. Side must be set before UpdatePos is called.
 */
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Extensions;
using HelixToolkit.Wpf;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Melnotro.LayerStackManager.Visualization
{
    internal class LayerCaption : BillboardTextGroupVisual3D
    {
        public LayerModel LayerModel { get; }
        public RelativePosition Side { get; set; }

        public LayerCaption(LayerModel layerModel)
        {
            LayerModel = layerModel;

            // Both update methods read this single item as Items[0], so Items must keep at least
            // one entry.
            BillboardTextItem item = new BillboardTextItem();
            Items = new List<BillboardTextItem>() { item };

            //set element properties
            Background = new SolidColorBrush(Colors.LightGray);
            BorderBrush = new SolidColorBrush(Colors.Black);
            PinBrush = new SolidColorBrush(Colors.LightGray);

            PinWidth = 1;
            Padding = new Thickness(2);
            IsEnabled = true;

            UpdateText();
        }

        /// <summary>
        /// Updates position on the side of the layer closest to the board edge.
        /// </summary>
        public void UpdatePos()
        {
            BillboardTextItem item = Items[0];

            HorizontalAlignment ha = HorizontalAlignment.Left;
            // With Length 10, y is 5 and the offset 7; Left flips these to -5 and -7 and
            // right-aligns the text. Any other Side keeps the positive end.
            double y = LayerModel.Length * 0.5;
            double offsetY = LayerModel.Length * 0.7;
            if (Side == RelativePosition.Left)
            {
                y = -y;
                offsetY = -offsetY;
                ha = HorizontalAlignment.Right;
            }

            item.Position = new Point3D(LayerModel.Width * 0.25, y, LayerModel.Center.Z);
            item.HorizontalAlignment = ha;
            item.VerticalAlignment = VerticalAlignment.Center;

            Offset = new Vector(offsetY, 0);
        }

        /// <summary>
        /// Updates caption text.
        /// </summary>
        public void UpdateText()
        {
            BillboardTextItem item = Items[0];

            ILayer layer = LayerModel.Layer;

            // Whether a Thickness property exists decides the format. The shown value comes from
            // layer.Thickness, formatted with the layer type's default metadata, which may be
            // null.
            object thicknessVal = layer.Properties.GetOrDefault("Thickness", null);
            if (thicknessVal != null)
            {
                IPropertyMetadata metadata = layer.Type.DefaultProperties.Dictionary.GetOrDefault("Thickness", null);
                string thickness = Utils.ValueToString(layer.Thickness, metadata);

                item.Text = layer.Name + " " + thickness;
            }
            else
            {
                item.Text = layer.Name;
            }

            UpdateVisual();
        }

        /// <summary>
        /// Updates entire caption visual, since current method of updating specific items does not work.
        /// </summary>
        private void UpdateVisual()
        {
            var items = Items;
            // Going through null changes the property twice, so reassigning the same list makes
            // the label rebuild with the edited item.
            Items = null;
            Items = items;
        }

        public enum RelativePosition
        {
            Left,
            Right,
            // Above and below the layer, as the stack model places copper and other captions.
            AtTop,
            AtBottom
        }
    }
}
