namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    /// <summary>
    /// Opaque context handed out by CreateContext; the builder extensions work on their own
    /// implementation of it.
    /// </summary>
    public interface IAssemblyTreeNodeContext
    {
    }
}
