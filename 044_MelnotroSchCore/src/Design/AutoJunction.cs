/*
 * A Junction subtype whose Clone keeps the concrete AutoJunction type by going through its private
 * copy constructor.
 */
using System.Diagnostics.CodeAnalysis;

namespace Melnotro.Sch.Core.Design
{
    [ExcludeFromCodeCoverage]
    public class AutoJunction : Junction
    {
        public AutoJunction(Layer2Id id, Point location, CoreObject owner) : base(id, location, owner)
        {

        }

        private AutoJunction(AutoJunction autoJunction, CoreObject owner) : base(autoJunction, owner)
        {

        }

        /// <summary>
        /// Cloning through the private copy constructor keeps the copy an AutoJunction, so the
        /// automatic kind is not lost when a junction is duplicated.
        /// </summary>
        public override Junction Clone(CoreObject owner)
        {
            return new AutoJunction(this, owner);
        }
    }
}
