/*
 * Supplies NetSelector, which is abstract, with a concrete subclass that has a public
 * parameterless constructor.
 */
namespace MELMELIA.Controls.Selectors
{
    class ConcreteNetSelector : NetSelector
    {
        public ConcreteNetSelector() { }
    }
}
