namespace Melnotro.Sch.Core.Editor
{
    /// <summary>
    /// Marks a command that changes the layer-1 (drawn) objects themselves rather than only the
    /// connectivity model.
    /// </summary>
    public interface ILayer1Command
    {
    }
}
