/*
 * Defines a delegate type for getting a string on demand.
 */
using System.Drawing.Drawing2D ;
using CommonCS ;


namespace MELMELIA.Docking
{
    /// <summary>
    /// Any parameterless method or lambda returning a string matches this.
    /// </summary>
    public delegate string GetPersistStringCallback();
}
