/*
 * Provides a fixed catalogue of named standard sheet sizes: ISO A0 to A4, ANSI A to E, Letter,
 * Legal and Tabloid. Each size is given in millimetres and converted to points through the
 * imported measurement units service. The list is built lazily on the first read of Sizes, so the
 * import must be satisfied before then. Both lookups search it in insertion order and return null
 * when nothing matches.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel.Composition;

namespace Melnotro.Designer.SdDrawing.Implementation.Data
{
    [Export(typeof(IStandardSheetSizeService))]
    public class StandardSheetSizeService : IStandardSheetSizeService
    {
        /// <summary>
        /// Stays null until the first access to Sizes and is built only once after that.
        /// </summary>
        private List<SheetSizeDescriptor> sizes;
        [Import]
        private IMeasurementUnitsService measurementUnitsService;

        public IEnumerable<SheetSizeDescriptor> Sizes
        {
            get
            {
                if (sizes == null)
                {
                    InitSizes();
                }
                return sizes;
            }
        }

        /// <summary>
        /// Each entry is built with the longer side as width and the shorter as height. For
        /// example, A4 is 297 by 210 millimetres before conversion.
        /// </summary>
        private void InitSizes()
        {
            sizes = new List<SheetSizeDescriptor>();
            sizes.Add(new SheetSizeDescriptor("A0", new Size(measurementUnitsService.MmsToPoints(1189), measurementUnitsService.MmsToPoints(841))));
            sizes.Add(new SheetSizeDescriptor("A1", new Size(measurementUnitsService.MmsToPoints(841), measurementUnitsService.MmsToPoints(594))));
            sizes.Add(new SheetSizeDescriptor("A2", new Size(measurementUnitsService.MmsToPoints(594), measurementUnitsService.MmsToPoints(420))));
            sizes.Add(new SheetSizeDescriptor("A3", new Size(measurementUnitsService.MmsToPoints(420), measurementUnitsService.MmsToPoints(297))));
            sizes.Add(new SheetSizeDescriptor("A4", new Size(measurementUnitsService.MmsToPoints(297), measurementUnitsService.MmsToPoints(210))));
            sizes.Add(new SheetSizeDescriptor("ANSI A", new Size(measurementUnitsService.MmsToPoints(279), measurementUnitsService.MmsToPoints(216))));
            sizes.Add(new SheetSizeDescriptor("ANSI B", new Size(measurementUnitsService.MmsToPoints(432), measurementUnitsService.MmsToPoints(279))));
            sizes.Add(new SheetSizeDescriptor("ANSI C", new Size(measurementUnitsService.MmsToPoints(559), measurementUnitsService.MmsToPoints(432))));
            sizes.Add(new SheetSizeDescriptor("ANSI D", new Size(measurementUnitsService.MmsToPoints(864), measurementUnitsService.MmsToPoints(559))));
            sizes.Add(new SheetSizeDescriptor("ANSI E", new Size(measurementUnitsService.MmsToPoints(1118), measurementUnitsService.MmsToPoints(864))));

            // Letter uses the same millimetre dimensions as ANSI A, and Tabloid the same as ANSI
            // B.
            sizes.Add(new SheetSizeDescriptor("Letter", new Size(measurementUnitsService.MmsToPoints(279), measurementUnitsService.MmsToPoints(216))));
            sizes.Add(new SheetSizeDescriptor("Legal", new Size(measurementUnitsService.MmsToPoints(356), measurementUnitsService.MmsToPoints(216))));
            sizes.Add(new SheetSizeDescriptor("Tabloid", new Size(measurementUnitsService.MmsToPoints(432), measurementUnitsService.MmsToPoints(279))));
        }

        /// <summary>
        /// The name must match exactly, including case, for example "ANSI A" and not "ansi a".
        /// </summary>
        public SheetSizeDescriptor GetDescriptorByName(string name)
        {
            return Sizes.FirstOrDefault(s => s.Name == name);
        }

        /// <summary>
        /// Sizes are compared for exact equality after conversion. A size shared by two entries
        /// returns the earlier one, so Letter dimensions resolve to "ANSI A" and Tabloid dimensions
        /// to "ANSI B". A rotated size, with width and height swapped, finds nothing.
        /// </summary>
        public SheetSizeDescriptor GetDescriptorBySize(Size size)
        {
            return Sizes.FirstOrDefault(s => s.Size == size);
        }
    }
}
