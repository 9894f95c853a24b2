/*
 * Decides whether a wire's net name may be edited. The result is true only when neither end pin of
 * the physical connection carries an external net name, and false as soon as either one does.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using AutoMapper;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Dialogs
{
    public class CanEditWireNetNameResolver
    {
        public ResolutionResult Resolve(ResolutionResult source)
        {
            var physicalConnectionToChange = (PhysicalConnectionWrapper)source.Value;
            if (!IsNetMissing(physicalConnectionToChange.FirstPin) || !IsNetMissing(physicalConnectionToChange.LastPin))
                {
                return source.New(false);
            }
            return source.New(true);
        }

        /// <summary>
        /// A null pin counts as having no net name.
        /// </summary>
        private bool IsNetMissing(Pin pin) => string.IsNullOrEmpty(pin?.ExternalNetName);
    }
}
