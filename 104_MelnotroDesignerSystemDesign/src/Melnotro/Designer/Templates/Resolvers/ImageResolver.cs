/*
 * Maps a schematic image to one ImageTemplatePrimitive holding its converted position, its
 * bounding rectangle and the file name the schematic stores for the picture. No image data is read
 * here.
 */
using System.Windows;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Resolvers
{
    internal class ImageResolver : TemplatePrimitiveResolverBase
    {
        public override SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            // Anything that is not an image, including null, produces an empty array.
            var schImage = graphicalObject as ISch_Image;
            if (schImage == null)
            {
                return new SheetTemplatePrimitive[0];
            }

            var primitive = new ImageTemplatePrimitive();

            var schLocation = schImage.GetState_Location();
            primitive.Location = new Point(SchematicUnitValueConverter.Convert(schLocation.X, measurementSystem), SchematicUnitValueConverter.Convert(schLocation.Y, measurementSystem));
            // The file name is passed through unchanged, so whether it is absolute or relative
            // depends on what the schematic stored.
            primitive.ImagePath = schImage.GetState_FileName();
            primitive.Rect = SchematicRectangleConverter.Convert(schImage.BoundingRectangle(), measurementSystem);
            
            return new SheetTemplatePrimitive[] { primitive };
        }
    }
}
