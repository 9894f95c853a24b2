/*
 * Gives a wrapper's net-name text: "No net" only when neither end pin has an external net name,
 * otherwise the wrapper's own NetName.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using AutoMapper;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Dialogs
{
    public class WrapperNetNameResolver
    {
        public ResolutionResult Resolve(ResolutionResult source)
        {
            var wrapper = (PhysicalConnectionWrapper) source.Value;
            if(IsNetMissing(wrapper.FirstPin) && IsNetMissing(wrapper.LastPin))
            {
                return source.New("No net");   
            }
            return source.New(wrapper.NetName);
        }

        private bool IsNetMissing(Pin pin)
        {
            // A null pin counts as missing a net.
            return string.IsNullOrEmpty(pin?.ExternalNetName);
        }
    }
}
