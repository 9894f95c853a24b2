/*
 * Holds the 3D view's projection type for the view options repository.
 */
using RT_MBA.Types;

namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration
{
    public class View3DOptionsDataObject
    {
        public TMBAProjectionType ProjectionType { get; set; }
    }
}
