/*
 * A part that composes itself into the composition service it is given.
 */
namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface ICustomCompositionPart
        {
        void ComposeInto( IComponentCompositionService service );
        }
    }
