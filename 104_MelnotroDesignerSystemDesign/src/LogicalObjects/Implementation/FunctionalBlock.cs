/*
 * Parametrized object of kind FunctionalBlock that carries a designator, a title and a source
 * text.
 */
using System;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation
{
    public class FunctionalBlock : ParametrizedObject
    {
        public FunctionalBlock(int id) : base(id) { }

        public override LogicalObjectKind Kind { get { return LogicalObjectKind.FunctionalBlock; } }

        public string Designator { get; set; }
        public string Title { get; set; }
        public string Source { get; set; }

        /// <summary>
        /// Copies only the three text properties; source must be a FunctionalBlock or the cast
        /// throws InvalidCastException.
        /// </summary>
        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            FunctionalBlock item = (FunctionalBlock)source;

            Designator = item.Designator;
            Title = item.Title;
            Source = item.Source;
        }

        /// <summary>
        /// Called by Clone with the new Id, before Assign fills in the copy.
        /// </summary>
        protected override BaseLogicalObject CreateClone(int id)
        {
            return new FunctionalBlock(id);
        }
    }
}
