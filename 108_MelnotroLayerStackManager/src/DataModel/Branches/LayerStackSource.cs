/*
 * Names the three places a layer stack can come from: design, template or workspace.
 */
namespace Melnotro.LayerStackManager.DataModel.Branches
{
    public enum LayerStackSource
    {
        Design,
        Template,
        Workspace 
    }
}
