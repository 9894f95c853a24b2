/*
 * Adapts a logical FunctionalBlock for property editing by reading its Designator, Source and
 * Title directly and sending each change through the base class's ExecutePropertyChangeCommand.
 * Each change is tagged with the FunctionalBlock item type, and the block is named by an
 * expression that picks the property to change.
 */
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Module
{ 
    public class DrawingObjectFunctionalBlockAdapter : DrawingObjectSupplementalAdapter<FunctionalBlock>, IDrawingObjectFunctionalBlock
    {
        /// <summary>
        /// Logical block that is read by every getter and handed to every property-change command;
        /// it is fixed at construction.
        /// </summary>
        private readonly FunctionalBlock block;

        public DrawingObjectFunctionalBlockAdapter(ItemsHostDrawingDocumentItem host, FunctionalBlock logicalBlock) : base(host)
        {
            this.block = logicalBlock;
        }

        public string GetDesignator()
        {
            return this.block.Designator;
        }

        public string GetSource()
        {
            return this.block.Source;
        }

        public string GetTitle()
        {
            return this.block.Title;
        }

        /// <summary>
        /// The lambda names the property to change and does not assign it; the base command
        /// performs the write.
        /// </summary>
        public void SetDesignator(string value)
        {
            this.ExecutePropertyChangeCommand<string>(this.block, c => c.Designator, value, DrawingDocumentItemType.FunctionalBlock);
        }

        public void SetSource(string value)
        {
            this.ExecutePropertyChangeCommand<string>(this.block, c => c.Source, value, DrawingDocumentItemType.FunctionalBlock);
        }

        public void SetTitle(string value)
        {
            this.ExecutePropertyChangeCommand<string>(this.block, c => c.Title, value, DrawingDocumentItemType.FunctionalBlock);
        }
    }
}
