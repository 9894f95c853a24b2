/*
 * Lists four screen categories; their underlying values run from 0 for Start to 3 for RunDeploy.
 */
namespace MELMELIA.Controls.Util
{
    public enum ScreenCategory
    {
        Start,
        Setup,
        DFT,
        RunDeploy
    }
}
