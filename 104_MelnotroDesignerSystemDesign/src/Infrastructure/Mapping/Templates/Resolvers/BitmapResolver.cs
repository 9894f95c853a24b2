/*
 * Resolves a template primitive's image file name, read through a property path, into a Bitmap
 * loaded from the template file's folder.
 */
using System.Drawing;
using AutoMapper;
using System.IO;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.Templates;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates.Resolvers
{
    public class BitmapResolver : BaseTemplateResolver
    {
        private readonly string propertyPath;

        public BitmapResolver(string propertyPath)
        {
            this.propertyPath = propertyPath;
        }

        public override ResolutionResult Resolve(ResolutionResult source)
        {
            object v = ObjectHelper.GetPropertyValue((SheetTemplatePrimitive)source.Value, propertyPath);
            if (v == null)
            {
                return source.New((Bitmap) null);
            }
            var fileName = (string) v;
            // Names are combined with the template file's folder; a template without a file name,
            // or an empty image name, yields null.
            string folder = Path.GetDirectoryName(GetSheetTemplate(source).Properties.TemplateFileName ?? string.Empty);
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(fileName))
            {
                return source.New((Bitmap) null);
            }
            // Path.Combine returns the file name itself when it is rooted, so absolute names
            // bypass the folder.
            string imageFileName = Path.Combine(folder, fileName);
            // A missing file yields a null bitmap rather than an exception.
            if (File.Exists(imageFileName))
            {
                return source.New(new Bitmap(imageFileName));
            }
            return source.New((Bitmap) null);
        }
    }
}
