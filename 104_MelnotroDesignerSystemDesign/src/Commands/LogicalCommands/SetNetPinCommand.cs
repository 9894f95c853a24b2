/*
 * Sets or clears the pin at one position of a pin pair as an add-or-remove command. A non-null pin
 * makes the operation Add, which writes the pin at index. A null pin makes it Remove, which writes
 * null there; for example, a null pin with index 1 clears Net[1].
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Designer.SystemDesign.Commands.LogicalCommands
{
    public class SetNetPinCommand : AddOrRemoveCommand<PinPair, Pin>
    {
        private readonly int index;
        
        public SetNetPinCommand(PinPair net, Pin pin, int index)
            : base(net, pin, pin != null ? AddOrRemoveOperation.Add : AddOrRemoveOperation.Remove, null, null, "Pins")
        {
            this.index = index;
        }

        private PinPair Net
        {
            get { return Container; }
        }

        private Pin Pin
        {
            get { return Item; }
        }

        protected override void DoAdd()
        {
            Net[index] = Pin;
        }

        protected override void DoRemove()
        {
            Net[index] = null;
        }
    }
}
