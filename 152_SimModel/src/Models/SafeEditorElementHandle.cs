/*
 * Owns a native editor element pointer. Values 0 and -1 are invalid; any other value is passed
 * once to ReleaseElement.
 */
using Microsoft.Win32.SafeHandles;
using SimModel.Infrastructure;

namespace SimModel.Models
{
    public sealed class SafeEditorElementHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeEditorElementHandle() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            SimDataEngineImports.ReleaseElement(handle);
            return true;
        }
    }
}
