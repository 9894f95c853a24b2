/*
 * Abstract base for a rule that decides how two colliders relate; subclasses implement Check and
 * return a CollisionRuleResult for the pair.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    /// <summary>
    /// Describes intersection rule for two colliders
    /// </summary>
    public abstract class CollisionRule
    {
        #region Constructors

        /// <summary>
        /// Leaves Name null; named rules use the other constructor.
        /// </summary>
        protected CollisionRule()
        {
        }

        protected CollisionRule(string name)
        {
            Name = name;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public string Name { get; private set; }

        #endregion Properties

        #region Methods

        public abstract CollisionRuleResult Check(ColliderBehaviour collider1, ColliderBehaviour collider2);

        #endregion Methods
    }
}
