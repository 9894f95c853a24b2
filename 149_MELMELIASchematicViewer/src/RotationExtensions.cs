/*
 * Converts page rotation both ways between the project's SchematicPage.Rotation and PDFTron's
 * Page.Rotate, matching 90, 180 and 270 by name.
 */
using pdftron.PDF;
using MELMELIA.ProjectClasses;

namespace MELMELIA.SchematicViewer
{
    internal static class RotationExtensions
    {
        public static Page.Rotate Convert(this SchematicPage.Rotation value)
        {
            switch (value)
            {
                case SchematicPage.Rotation._90:
                    return Page.Rotate.e_90;
                case SchematicPage.Rotation._180:
                    return Page.Rotate.e_180;
                case SchematicPage.Rotation._270:
                    return Page.Rotate.e_270;
                // Every other value, including None, maps to no rotation.
                default:
                    return Page.Rotate.e_0;
            }
        }

        public static SchematicPage.Rotation Convert(this Page.Rotate value)
        {
            switch (value)
            {
                case Page.Rotate.e_90:
                    return SchematicPage.Rotation._90;
                case Page.Rotate.e_180:
                    return SchematicPage.Rotation._180;
                case Page.Rotate.e_270:
                    return SchematicPage.Rotation._270;
                // Likewise, every other Page.Rotate value becomes None, so e_0 converts to None
                // and back to e_0.
                default:
                    return SchematicPage.Rotation.None;
            }
        }
    }
}
