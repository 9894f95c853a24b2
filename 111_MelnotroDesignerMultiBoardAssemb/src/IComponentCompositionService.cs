/*
 * Contract for resolving, creating and registering components and for composing parts into an
 * object. Create returns an IComponentScope that wraps the created value.
 */
namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IComponentCompositionService
        {
        T Resolve<T>();
        T Resolve<T>( string contractName );
        T TryResolve<T>();
        T TryResolve<T>( string contractName );
        T[] ResolveAll<T>();
        IComponentScope<T> Create<T>() where T : class;

        void ComposeParts( object component );
        void SatisfyImportsOnce( object component );

        void RegisterComponent<T>( T instance );
        void RegisterComponent<T>();
        void ComposeCustomParts();
        }
    }
