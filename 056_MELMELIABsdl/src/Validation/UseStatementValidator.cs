/*
 * In strict mode, for 1149.7 files, requires that the 1149.1 package use statement was seen and
 * that its version is not 1990 or 1994.
 */
namespace MELMELIA.Bsdl.Validation
{
    class UseStatementValidator : ValidationStep
    {
        public UseStatementValidator(State state) : base(state)
        {
        }

        public override void Validate()
        {
            if (!Data.Dot7 || !Strict) return;

            // Without the package there is no version to compare, so the check stops here.
            if (!Data.SeenSpec) {
                Errors.AddError("The 1149.1 BSDL VHDL package must be specified.", "1149.7-2009 30.10.2.2");
                return;
            }

            if (Data.Spec == SpecVersion.Std_1149_1_1990) {
                Errors.AddError("The 1149.7-2009 BSDL VHDL package can not be included in a 1149.1-1990 file.", null);
            } else if (Data.Spec == SpecVersion.Std_1149_1_1994) {
                Errors.AddError("The 1149.7-2009 BSDL VHDL package can not be included in a 1149.1-1994 file.", null);
            }
        }
    }
}
