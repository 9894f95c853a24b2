/*
 * Register association validation step; its Validate returns without recording any error, whether
 * or not strict mode is on.
 */
namespace MELMELIA.Bsdl.Validation
{
    internal class RegisterAssociationValidator : ValidationStep
    {
        public RegisterAssociationValidator(State state)
            : base(state)
        {
        }

        public override void Validate()
        {
            if (!this.Strict)
            {
                return;
            }
        }
    }
}
